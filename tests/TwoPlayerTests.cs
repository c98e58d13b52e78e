/*
 * Tests of the two-player mode that build the match scene by hand and drive it frame by frame.
 * LoadMatch registers a sceneLoaded handler that makes the ground, both warriors (through
 * Warrior), the two pause controllers, the blur volumes and the countdown, then loads TwoPlayer.
 * The handler stores what it builds in the fields below, so every test reaches the live objects
 * through them. Each test advances the clock with Engine.Frame or Engine.Run and asserts on
 * labels, button states, velocities, hp and the active scene.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ready screen, the countdown and the match of the two-player mode.</summary>
public class TwoPlayerTests : World
{
    MovementRed blue, red;
    SceneManagement scenes;
    SceneManagement2 scenes2;
    Blur blur;
    Onetwothreenim countdown;

    /// <summary>Lays out the match scene "TwoPlayer" as its scene would, and loads it.</summary>
    void LoadMatch()
    {
        // Both scene names are registered in this order so that Menu and TwoPlayer can be loaded
        // by name.
        Engine.scenes.AddRange(new[] { "Menu", "TwoPlayer" });
        // The handler does not check the scene name and stays attached, so each later load, such
        // as a restart, rebuilds both warriors and reassigns the fields.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Level.Ground();
            Make("SwingSound", "SwingSound").AddComponent<AudioSource>();
            var restart = Level.Child<Animator>("RestartMenu");
            // Both warriors share one pair of banners, so a test can read either side's defeat
            // through blue.bluewins and blue.redwins.
            var banners = (blue: Make("BlueWins"), red: Make("RedWins"));
            blue = Warrior(1, -2, restart.gameObject, banners);
            red = Warrior(2, 2, restart.gameObject, banners);
            // Every sword is pointed at the opposing warrior, so a blow from blue's Right1 sword
            // lowers red.hp and not blue's own.
            foreach (var (attacker, target) in new[] { (blue, red), (red, blue) })
                foreach (var sword in attacker.RedRightSwordS.Concat(attacker.RedLeftSwordS))
                    sword.GetComponent<RedAttack>().enemyHP = target;

            // The first pause controller is given only blue, while the second gets both warriors.
            scenes = Make("Scenes").AddComponent<SceneManagement>();
            scenes.pauseMenu = Make("PauseMenu");
            scenes.anim = scenes.pauseMenu.AddComponent<Animator>();
            scenes.pauseButton = Make("PauseButton");
            scenes.pButton = scenes.pauseButton.AddComponent<Button>();
            scenes.mv = blue;
            scenes2 = Make("Scenes2").AddComponent<SceneManagement2>();
            scenes2.pauseMenu = Make("PauseMenu2");
            scenes2.anim = scenes2.pauseMenu.AddComponent<Animator>();
            scenes2.pauseButton = Make("PauseButton2");
            (scenes2.mvBlue, scenes2.mvRed) = (blue, red);
            // The tests expect pausing and the end of a match to turn on the Blurred volume and
            // turn off Global.
            blur = Make("Volumes").AddComponent<Blur>();
            (blur.global, blur.blur) = (Level.Child<PostProcessVolume>("Global"), Level.Child<PostProcessVolume>("Blurred"));
            Make("IgnoreSword").AddComponent<IgnoreSword>();
            countdown = Make("Countdown").AddComponent<Onetwothreenim>();
            countdown.text = Make("CountdownText");
            countdown.txt = countdown.text.AddComponent<TMP_Text>();
            countdown.onetwothree = countdown.gameObject.AddComponent<AudioSource>();
        };
        SceneManager.LoadScene("TwoPlayer");
        // Loading fires the handler, and these 0.04 seconds give the new components their first
        // frames before a test reads the fields.
        Engine.Run(0.04f);
    }

    /// <summary>
    /// side 1 builds the left warrior "Blue" at x -2 and side 2 builds "Red" at x 2, each reading
    /// the joystick named "Stick" plus its side number.
    /// </summary>
    MovementRed Warrior(int side, float x, GameObject restart, (GameObject blue, GameObject red) banners)
    {
        var go = Level.Make(side == 1 ? "Blue" : "Red", x: x, y: 1, tag: "Enemy");
        var mv = go.AddComponent<MovementRed>();
        (mv.blue1red2, mv.bluewins, mv.redwins) = (side, banners.blue, banners.red);
        (mv.restartMenuGO, mv.restartMenu) = (restart, restart.GetComponent<Animator>());
        mv.rb = go.AddComponent<Rigidbody2D>();
        mv.anim = go.AddComponent<Animator>();
        mv.leftLeg = Level.Child<Rigidbody2D>("LeftLeg", go).gameObject;
        mv.rightLeg = Level.Child<Rigidbody2D>("RightLeg", go).gameObject;
        mv.playerPos = Level.Make("GroundCheck", go, 0, -1).transform;
        (mv.positionRadius, mv.ground) = (0.3f, 1 << Level.GroundLayer);
        mv.joystick = Level.Child<Joystick>("Stick" + side);
        // Both heads start hidden, and the match test sets redHeadSelected to 1 and then expects
        // only redHead[1] to be shown, so the pref picks the array index.
        mv.redHead = new[] { Level.Make("Head0", go), Level.Make("Head1", go) };
        foreach (var head in mv.redHead) head.SetActive(false);
        var fight = go.AddComponent<RedFight>();
        (fight.mv, fight.anim, fight.slashR, fight.slashL) = (mv, Level.Child<Animator>("Arms", go), Level.Child<ParticleSystem>("SlashR", go), Level.Child<ParticleSystem>("SlashL", go));
        GameObject Sword(string name)
        {
            var sword = Level.Make(name, go);
            (sword.layer, sword.tag) = (12, "Sword");
            sword.AddComponent<SpriteRenderer>();
            sword.AddComponent<BoxCollider2D>();
            var attack = sword.AddComponent<RedAttack>();
            (attack.fg, attack.blood) = (fight, Level.Child<ParticleSystem>("Blood", sword));
            return sword;
        }
        mv.RedRightSwordS = new[] { Sword("Right0"), Sword("Right1") };
        mv.RedLeftSwordS = new[] { Sword("Left0"), Sword("Left1") };
        return mv;
    }

    [Fact]
    public void BothSidesReadyLoadsTheMatch()
    {
        var ready = Make("Ready").AddComponent<ReadyScript>();
        (ready.blueReady, ready.RedReady, ready.sceneName) = (Level.Child<TMP_Text>("BlueLabel"), Level.Child<TMP_Text>("RedLabel"), "TwoPlayer");
        ready.blueButtons = Enumerable.Range(0, 4).Select(i => Level.Child<Button>("Blue" + i)).ToArray();
        ready.redButtons = Enumerable.Range(0, 4).Select(i => Level.Child<Button>("Red" + i)).ToArray();
        Engine.Frame(0.02f);
        // One press switches blue's label to UNREADY and locks only blue's four buttons; a second
        // press undoes both.
        ready.PressReadyBlue();
        Engine.Frame(0.02f);
        Assert.Equal("UNREADY", ready.blueReady.text);
        Assert.True(ready.blueButtons.All(b => !b.interactable) && ready.redButtons.All(b => b.interactable));
        ready.PressReadyBlue();
        Engine.Frame(0.02f);
        Assert.Equal("READY", ready.blueReady.text);
        Assert.True(ready.blueButtons.All(b => b.interactable));
        Assert.Equal("", SceneManager.GetActiveScene().name);

        // Blue is made ready again, and the match loads only once red is ready in the same frame.
        ready.PressReadyBlue();
        ready.PressReadyRed();
        Engine.Frame(0.02f);
        Assert.True(ReadyScript.gameIsStarted);
        Assert.Equal("TwoPlayer", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CountdownShowsThreeTwoOneFightThenFreesThePauseButton()
    {
        LoadMatch();
        // The first entry is the text shown right after loading, and only changes are added after
        // it, so each label is recorded once however many frames it stays.
        var shown = new List<string> { countdown.txt.text };
        const float sixtieth = 0.0166667f; // a phone's 60 Hz frame
        // 216 frames of 1/60 s come to about 3.6 seconds, which covers the whole count down to
        // FIGHT!!!.
        for (int i = 0; i < 216; i++)
        {
            Engine.Frame(sixtieth);
            if (shown.Last() != countdown.txt.text) shown.Add(countdown.txt.text);
        }
        Assert.Equal(new[] { "3", "2", "1", "FIGHT!!!" }, shown);
        Assert.True(countdown.text.activeSelf && countdown.onetwothree.isPlaying);
        Assert.False(scenes.pButton.interactable);
        // About 3.85 seconds after loading, the text is hidden and the pause button can be
        // pressed.
        Engine.Run(0.25f, sixtieth);
        Assert.False(countdown.text.activeSelf);
        Assert.True(scenes.pButton.interactable);
    }

    [Fact]
    public void WarriorsMoveAfterTheCountdownAndTheFirstToFallLoses()
    {
        PlayerPrefs.SetInt("redHeadSelected", 1);
        PlayerPrefs.SetInt("redSwordSelected", 1);
        LoadMatch();
        // The stick is pushed during the countdown, and blue must stay still until the countdown
        // ends.
        Drag(blue.joystick, 100, 0);
        Engine.Run(3.6f);
        Assert.Equal(0, blue.leftLeg.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(0.3f);
        Assert.Equal("WalkRight", blue.anim.state);
        Assert.True(blue.leftLeg.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal(0, red.leftLeg.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(blue.redHead[1].activeSelf && !blue.redHead[0].activeSelf);

        var sword = blue.RedRightSwordS[1];
        Assert.True(sword.GetComponent<SpriteRenderer>().enabled && !blue.RedLeftSwordS[1].GetComponent<BoxCollider2D>().enabled);
        // A touch with no attack running leaves red at 10 hp.
        Touch(sword, "OnTriggerEnter2D", red.gameObject);
        Assert.Equal(10, red.hp);
        var fight = blue.GetComponent<RedFight>();
        fight.Attack();
        Engine.Frame(0.02f);
        Assert.Equal("RightFight", fight.anim.state);
        Engine.Run(0.2f);
        Assert.True(fight.slashR.isPlaying);
        // The slash is swapped for a fresh system, and nothing should start it again without a new
        // Attack.
        fight.slashR = Level.Child<ParticleSystem>("NextSlash", blue.gameObject);
        Engine.Run(0.2f);
        Assert.False(fight.slashR.isPlaying);
        fight.Attack();
        // With 1 hp left, one hit takes red to 0, and the next frame marks red as dead and shows
        // the blue banner.
        red.hp = 1;
        Touch(sword, "OnTriggerEnter2D", red.gameObject);
        Assert.Equal(0, red.hp);
        Engine.Frame(0.02f);
        Assert.False(red.alive);
        Assert.True(blue.bluewins.activeSelf && !blue.redwins.activeSelf);
        // About three seconds after the fall, the restart menu appears, the game is paused and the
        // blurred volume is on.
        Engine.Run(3.1f);
        Assert.True(SceneManagement.pause && blue.restartMenuGO.activeSelf);
        Assert.True(blur.blur.enabled && !blur.global.enabled);
        Assert.True(Physics2D.GetIgnoreLayerCollision(12, 12));
    }

    [Fact]
    public void BlueFallingShowsTheRedBanner()
    {
        LoadMatch();
        // Setting hp to 0 directly is enough, and the next frame shows the red banner.
        blue.hp = 0;
        Engine.Frame(0.02f);
        Assert.True(blue.redwins.activeSelf && !blue.bluewins.activeSelf);
    }

    [Fact]
    public void PauseCancelAndRestartTheMatch()
    {
        LoadMatch();
        // Four seconds takes the match past the countdown, so pausing works.
        Engine.Run(4f);
        scenes.PauseButton();
        Drag(blue.joystick, 100, 0);
        Engine.Frame(0.02f);
        Assert.True(scenes.pauseMenu.activeSelf && !scenes.pauseButton.activeSelf && blur.blur.enabled);
        Assert.Equal(0, blue.leftLeg.GetComponent<Rigidbody2D>().velocity.x);
        // Cancel removes the blur at once, while the menu stays up for at least 0.1 seconds and is
        // gone by 0.25 seconds.
        scenes.Cancel();
        Engine.Run(0.1f);
        Assert.True(scenes.pauseMenu.activeSelf && !blur.blur.enabled);
        Engine.Run(0.15f);
        Assert.False(scenes.pauseMenu.activeSelf);

        scenes2.PauseButton();
        Engine.Frame(0.02f);
        Assert.True(SceneManagement2.pause && scenes2.pauseMenu.activeSelf && !scenes2.pauseButton.activeSelf);
        scenes2.Cancel();
        Engine.Run(0.25f);
        Assert.False(SceneManagement2.pause || scenes2.pauseMenu.activeSelf);

        // After the restart, the old blue counts as destroyed, and the handler has stored the
        // newly built warrior in the field.
        var before = blue;
        scenes.Restart();
        Engine.Run(0.04f);
        Assert.False(before);
        Assert.True(blue && blue.alive);
        Assert.Equal("TwoPlayer", SceneManager.GetActiveScene().name);
        scenes2.Restart();
        Engine.Run(0.04f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
