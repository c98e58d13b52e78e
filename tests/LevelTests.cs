/*
 * Drives the level through input and time: tests load it or build objects by hand, drag the
 * joystick, send collision and trigger messages with Touch, advance time with Engine.Frame and
 * Engine.Run, then check animator states, velocities, hp, coins and menus. Static flags such as
 * CharacterMovement.hp, alive and SceneManagementPlay.pause are read directly. Paired runs bracket
 * each delay: one run just short of it asserts nothing has happened yet, and one just past it
 * asserts the effect.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The single-player level, laid out as the example lays it out.</summary>
public class LevelTests : World
{
    /// <summary>
    /// Horizontal leg velocity shows which leg the walk is driving.
    /// </summary>
    Rigidbody2D Leg(GameObject leg) => leg.GetComponent<Rigidbody2D>();

    [Fact]
    public void StickWalksJumpsAndAimsTheSwordArm()
    {
        // A drag of 100 to the right moves only the left leg on the first frame; the right leg
        // follows within 0.5 s.
        Load();
        Drag(level.joystick, 100, 0);
        Engine.Frame(0.02f);
        Assert.Equal("WalkRight", level.movement.anim.state);
        Assert.True(Leg(level.movement.leftLeg).velocity.x > 0);
        Assert.Equal(0, Leg(level.movement.rightLeg).velocity.x);
        Engine.Run(0.5f);
        Assert.True(Leg(level.movement.rightLeg).velocity.x > 0);

        // A drag of -300 still reads -1, full deflection, and walking left swaps the sword to the
        // left hand.
        Drag(level.joystick, -300, 0);
        Engine.Frame(0.02f);
        Assert.Equal(-1, level.joystick.Horizontal);
        Assert.Equal("WalkLeft", level.movement.anim.state);
        Assert.True(level.leftSwords[0].activeSelf && !level.rightSwords[0].activeSelf);

        // An upward drag jumps and aims the arm at 90; one frame leaves the arm part way there,
        // and a further second brings it past 80.
        Drag(level.joystick, 30, 50);
        Engine.Frame(0.02f);
        Assert.True(level.movement.rb.velocity.y > 0);
        Assert.Equal(90, level.rightArm.targetRotation, 3);
        Assert.InRange(level.rightArm.GetComponent<Rigidbody2D>().rotation, 1, 89);
        Engine.Run(1f);
        Assert.True(level.rightArm.GetComponent<Rigidbody2D>().rotation > 80);

        // Releasing the stick returns to idle and sets an arm target of 0.
        level.joystick.OnPointerUp(null);
        Engine.Frame(0.02f);
        Assert.Equal("idle", level.movement.anim.state);
        Assert.Equal(0, level.rightArm.targetRotation);
    }

    [Fact]
    public void NoJumpOffTheGroundNorOnAStickHeldToItsOtherAxis()
    {
        Load();
        // There is no jump while the stick is held to its horizontal axis, nor with both axes
        // allowed but the player lifted to y 5.
        level.joystick.axisOptions = AxisOptions.Horizontal;
        Drag(level.joystick, 0, 100);
        Engine.Frame(0.02f);
        Assert.Equal(0, level.movement.rb.velocity.y);
        level.joystick.axisOptions = AxisOptions.Both;
        level.player.transform.position = new Vector3(0, 5, 0);
        Engine.Frame(0.02f);
        Assert.Equal(0, level.movement.rb.velocity.y);
    }

    [Fact]
    public void AttackSwingsTheSelectedSwordAndDamagesTheEnemy()
    {
        // Saved index 1 decides which right-hand sword is active.
        PlayerPrefs.SetInt("SelectedSword", 1);
        Load();
        var enemy = Enemy();
        var sword = level.rightSwords[1];
        Assert.True(sword.activeSelf && !level.rightSwords[0].activeSelf);
        // By 0.25 s the fight flag, sword 1's slash and the swing sound are all on; one hit takes
        // the enemy from 5 to 4 hp.
        level.fight.Attack();
        Engine.Run(0.25f);
        Assert.True(level.fight.anim.GetBool("isFightRight"));
        Assert.True(level.fight.slashR[1].isPlaying && !level.fight.slashR[0].isPlaying);
        Assert.True(level.swing.GetComponent<AudioSource>().isPlaying);
        Touch(sword, "OnCollisionEnter2D", enemy.gameObject);
        Assert.Equal(4, enemy.hp);
        Assert.True(sword.GetComponentInChildren<ParticleSystem>().isPlaying);
        // The fight is over by 0.45 s.
        Engine.Run(0.2f);
        Assert.False(level.fight.fighting);

        // Running on after destroying the enemy's destroy object must log no exception.
        Object.Destroy(enemy.destroy);
        Assert.DoesNotContain("Exception", Log(() => Engine.Run(0.04f)));
    }

    [Fact]
    public void SwordsDamageOnlyWhileFighting()
    {
        Load();
        var enemy = Enemy();
        var stickman = Make("Stickman").AddComponent<StickmanAttack>();
        stickman.fg = level.fight;
        stickman.enemyHP = enemy;
        stickman.blood = level.fight.slashR[0];
        // Before Attack, a sword hit on the enemy leaves its 5 hp.
        Touch(level.rightSwords[0], "OnCollisionEnter2D", enemy.gameObject);
        Touch(stickman.gameObject, "OnTriggerEnter2D", level.portal);
        Assert.Equal(5, enemy.hp);

        // While fighting, touches on the portal cost nothing; the stickman's trigger on the enemy
        // takes one hp.
        level.fight.Attack();
        Touch(level.rightSwords[0], "OnCollisionEnter2D", level.portal);
        Touch(stickman.gameObject, "OnTriggerEnter2D", level.portal);
        Assert.Equal(5, enemy.hp);
        Touch(stickman.gameObject, "OnTriggerEnter2D", enemy.gameObject);
        Assert.Equal(4, enemy.hp);
    }

    [Fact]
    public void EnemyIdlesThenChasesAndAttacksTheSideThePlayerIsIn()
    {
        Load();
        var enemy = Enemy();
        // The enemy stays idle at x 8 through 2.9 s and is walking left by 3.4 s.
        Engine.Run(2.9f);
        Assert.Equal(8, enemy.transform.position.x);
        Assert.Equal("idle", enemy.anim.state);
        Engine.Run(0.5f);
        Assert.True(enemy.transform.position.x < 8);
        Assert.Equal("WalkLeft", enemy.anim.state);

        // The left zone stops the enemy and starts its left fight. The sword hit costs nothing at
        // 0.4 s and one hp by 0.6 s, and the fill reads 24 / 25 = 0.96.
        Touch(enemy.transform.Find("ZoneLeft").gameObject, "OnTriggerEnter2D", level.player);
        Engine.Frame(0.02f);
        Assert.Equal(0, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("LeftFight", enemy.GetComponent<EnemyFightPlay>().anim.state);
        Touch(enemy.swordL.gameObject, "OnCollisionEnter2D", level.player);
        Engine.Run(0.4f);
        Assert.Equal(25, CharacterMovement.hp);
        Engine.Run(0.2f);
        Assert.Equal(24, CharacterMovement.hp);
        Assert.Equal(0.96f, GameObject.Find("HealthFill").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void EnemyChasesOnlyWithinRangeAttacksOnlyTheSideItFacesAndHitsOnlyWhileThePlayerIsInAZone()
    {
        Load();
        var enemy = Enemy();
        // At x -30 the player is out of chase range, so the enemy stays at 8.
        level.player.transform.position = new Vector3(-30, 1, 0);
        Engine.Run(3.5f);
        Assert.Equal(8, enemy.transform.position.x);
        var zone = enemy.transform.Find("ZoneRight").gameObject;
        // The right zone gives dontFight. After the player leaves it, a sword hit costs no hp over
        // a full second.
        Touch(zone, "OnTriggerEnter2D", level.player);
        Engine.Frame(0.02f);
        Assert.Equal("dontFight", enemy.GetComponent<EnemyFightPlay>().anim.state);
        Touch(zone, "OnTriggerExit2D", level.player);
        Touch(enemy.swordR.gameObject, "OnCollisionEnter2D", level.player);
        Engine.Run(1f);
        Assert.Equal(25, CharacterMovement.hp);
    }

    [Fact]
    public void KillIsCountedOnceRewardedAndTheNextEnemySpawns()
    {
        Load();
        var enemy = Enemy();
        // A kill at 0 hp counts 1, shows COINS: +5, refills hp from 10 to 25 and spawns a +5 text
        // that is gone by 1.1 s.
        CharacterMovement.hp = 10;
        enemy.hp = 0;
        Engine.Run(0.5f);
        Assert.Equal(1, CharacterMovement.killCounter);
        Assert.Equal("1", GameObject.Find("KillCounter").GetComponent<TMP_Text>().text);
        Assert.Equal("COINS: +5", GameObject.Find("CoinText").GetComponent<TMP_Text>().text);
        Assert.Equal(25, CharacterMovement.hp);
        Assert.Equal("+5", GameObject.Find("FloatingText(Clone)").GetComponentInChildren<TextMesh>().text);
        Engine.Run(0.6f);
        Assert.Null(GameObject.Find("FloatingText(Clone)"));
        // The body lasts past 1.1 s and is gone by 3.1 s. The next enemy spawns at x 8 with 5 hp,
        // and the kill stays counted once.
        Assert.True(enemy);

        Engine.Run(2f);
        Assert.False(enemy);
        var next = Enemy();
        Assert.Equal(8, next.transform.position.x);
        Assert.Equal(5, next.hp);
        Assert.Equal(1, CharacterMovement.killCounter);
    }

    [Fact]
    public void DeathOpensTheRestartMenuAndRestartReloadsWithFullHp()
    {
        Load();
        // One frame at 0 hp kills the player and removes the health canvas; the restart menu and
        // pause come between 2.9 and 3.1 s.
        CharacterMovement.hp = 0;
        Engine.Frame(0.02f);
        Assert.False(CharacterMovement.alive);
        Assert.Null(GameObject.Find("HealthCanvas"));
        Engine.Run(2.9f);
        Assert.False(level.restartMenu.activeSelf || SceneManagementPlay.pause);
        Engine.Run(0.2f);
        Assert.True(level.restartMenu.activeSelf && SceneManagementPlay.pause);

        // dead keeps the old level, whose player Restart destroys; level then holds the reloaded
        // lvl0.
        var dead = level;
        level.manager.GetComponent<SceneManagementPlay>().Restart();
        Engine.Run(0.04f);
        Assert.False(dead.player);
        Assert.True(level.player && CharacterMovement.alive && !SceneManagementPlay.pause);
        Assert.Equal(25, CharacterMovement.hp);
        Assert.Equal("lvl0", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardedAdRevivesTheDeadWarrior()
    {
        Load();
        CharacterMovement.hp = 0;
        Engine.Run(3.2f);
        // Once the restart menu is up, the rewarded ad revives the player at 25 hp. By 3.1 s
        // later, pause, respawn and the menu are all cleared.
        level.manager.GetComponent<AdsManager>().PlayRewardedAd();
        Engine.Frame(0.02f);
        Assert.True(CharacterMovement.alive);
        Assert.Equal(25, CharacterMovement.hp);
        Engine.Run(3.1f);
        Assert.False(SceneManagementPlay.pause || CharacterMovement.respawn || level.restartMenu.activeSelf);
    }

    [Fact]
    public void AdsThatAreNotReadyPayNothing()
    {
        // With no level loaded and no frame run, neither ad call sets respawn or pays coins.
        var ads = Make("Ads").AddComponent<AdsManager>();
        ads.PlayRewardedAd();
        ads.PlayRewardedAd2X();
        Assert.False(CharacterMovement.respawn);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void PortalEndsTheLevelAndApplyBanksTheCoinsOnce()
    {
        // The portal pauses at once and shows the win menu by 0.04 s. Apply banks 100 + 5 = 105,
        // disables the 2X button and reaches Menu by 1.1 s.
        PlayerPrefs.SetInt("Coin", 100);
        Load();
        Enemy().hp = 0;
        Engine.Frame(0.02f);
        Touch(level.portal, "OnTriggerEnter2D", level.player);
        Assert.True(SceneManagementPlay.pause);
        Engine.Run(0.04f);
        Assert.True(level.winMenu.activeSelf);
        level.apply.Play();
        Engine.Run(0.5f);
        Assert.Equal(105, PlayerPrefs.GetInt("Coin"));
        Assert.False(level.twoXButton.interactable);
        Engine.Run(0.6f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PortalWithoutAKillShowsItsHintAndTheDoubleAdPaysOnce()
    {
        PlayerPrefs.SetInt("Coin", 100);
        Load();
        // After a restart with no kill, the portal only shows its hint, which is hidden again by
        // 3.1 s.
        level.manager.GetComponent<SceneManagementPlay>().Restart();
        Engine.Run(0.04f);
        var hint = level.portal.transform.Find("PortalHint").gameObject;
        Touch(level.portal, "OnTriggerEnter2D", level.player);
        Assert.True(hint.activeSelf && !CharacterMovement.mapDone && !SceneManagementPlay.pause);
        Engine.Run(3.1f);
        Assert.False(hint.activeSelf);

        // After a kill, the 2X ad pays 100 + 2 × 5 = 110 once; a second call and a later apply add
        // nothing.
        Enemy().hp = 0;
        Engine.Frame(0.02f);
        Touch(level.portal, "OnTriggerEnter2D", level.player);
        Engine.Run(0.1f);
        var ads = level.manager.GetComponent<AdsManager>();
        ads.PlayRewardedAd2X();
        ads.PlayRewardedAd2X();
        Assert.Equal(110, PlayerPrefs.GetInt("Coin"));
        level.apply.Play();
        Engine.Run(0.1f);
        Assert.Equal(110, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void LavaKillsAndTheGeyserBurnsFromTwoToSixSecondsAfterAnEntry()
    {
        // Only the Player-tagged entry kills; the untagged stone does not.
        var lava = Make("Lava").AddComponent<Lava>();
        Touch(lava.gameObject, "OnTriggerEnter2D", Make("Stone"));
        Assert.True(CharacterMovement.alive);
        Touch(lava.gameObject, "OnTriggerEnter2D", Make("Blue", "Player"));
        Assert.Equal(0, CharacterMovement.hp);
        Assert.False(CharacterMovement.alive);

        // Untagged entries never start the geyser. After an Enemy-tagged entry the steam is off at
        // 1.9 s, on at 2.1 s and off again at 6.1 s.
        var geyser = Make("Geyser").AddComponent<Gejzir>();
        geyser.gejzir = Make("Steam");
        Engine.Frame(0.02f);
        Touch(geyser.gameObject, "OnTriggerEnter2D", Make("Stone"));
        Engine.Run(2.1f);
        Assert.False(geyser.gejzir.activeSelf);
        Touch(geyser.gameObject, "OnTriggerEnter2D", Make("Red", "Enemy"));
        Engine.Run(1.9f);
        Assert.False(geyser.gejzir.activeSelf);
        Engine.Run(0.2f);
        Assert.True(geyser.gejzir.activeSelf);
        Engine.Run(4f);
        Assert.False(geyser.gejzir.activeSelf);
    }

    [Fact]
    public void PauseStopsPlayCancelResumesAndMenuLeavesWithFullHp()
    {
        Load();
        var scenes = level.manager.GetComponent<SceneManagementPlay>();
        // While paused, a drag leaves the legs still, and no PauseButton object can be found.
        scenes.PauseButton();
        Drag(level.joystick, 100, 0);
        Engine.Frame(0.02f);
        Assert.True(level.pauseMenu.activeSelf && SceneManagementPlay.pause);
        Assert.Null(GameObject.Find("PauseButton"));
        Assert.Equal(0, Leg(level.movement.leftLeg).velocity.x);

        // Cancel unpauses at once, but the menu stays up through 0.1 s and is hidden by 0.25 s.
        scenes.Cancel();
        Assert.False(SceneManagementPlay.pause);
        Engine.Run(0.1f);
        Assert.True(level.pauseMenu.activeSelf);
        Engine.Run(0.15f);
        Assert.False(level.pauseMenu.activeSelf);

        // Leaving for Menu refills hp from 10 to 25.
        CharacterMovement.hp = 10;
        scenes.Play("Menu");
        Engine.Frame(0.02f);
        Assert.Equal(25, CharacterMovement.hp);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
