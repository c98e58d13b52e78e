/*
 * Builds the lvl0 object tree in code. Layout makes the canvas with its UI children, the swing
 * sound, the floor, the manager with its behaviours, the player through Player, and the portal. It
 * then builds an enemy prefab, which Engine.Prefab takes out of the scene, and hands it to the
 * Spawner. Make underlies every object: each one starts as a scene root and, given a parent, moves
 * under it before its local position is set. Nothing runs during layout; Awake and Start come with
 * the next Engine.Frame, once the whole tree exists.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for a level scene ("lvl0"): lays out the objects with the names, tags, layers and
/// inspector fields that the scripts look up, as the level's scene would.
/// </summary>
public class Level
{
    /// <summary>
    /// Layer index of the floor; ground checks use it as the mask 1 &lt;&lt; 8, which is 256.
    /// </summary>
    public const int GroundLayer = 8;

    public GameObject manager, player, portal, swing, winMenu, restartMenu, pauseMenu, enemyPrefab;
    public CharacterMovement movement;
    public FightPlay fight;
    public Joystick joystick;
    public Balance rightArm;
    public GameObject[] rightSwords, leftSwords;
    public Button twoXButton;
    public ApplyCoin apply;

    /// <summary>
    /// x and y are local to the parent, because the position is set after parenting. GroundCheck at
    /// (0, -1) under the player at (0, 1) lands at world (0, 0).
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Sets an inspector field, private ones too, as the scene file does.</summary>
    public static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Makes a named child object, a root when parent is null, and returns the new T rather than
    /// the object.
    /// </summary>
    public static T Child<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>The floor the ground checks stand on.</summary>
    public static void Ground()
    {
        // Centred at y -0.5 with height 1, so its top edge is y 0, where the player's box bottom
        // and GroundCheck sit.
        var ground = Make("Ground", y: -0.5f);
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
    }

    public static Level Layout()
    {
        var level = new Level();
        var canvas = Make("Canvas");
        level.swing = Make("SwingSound", tag: "SwingSound");
        level.swing.AddComponent<AudioSource>();
        level.swing.AddComponent<SwingSound>();
        Ground();

        // Manager first, so that Spawner has put the next enemy in before the swords look for it.
        var manager = level.manager = Make("Manager", tag: "Manager");
        var coin = manager.AddComponent<Coin>();
        coin.coinText = Child<TMP_Text>("CoinText", canvas);
        coin.killText = Child<TMP_Text>("KillText", canvas);
        var scenes = manager.AddComponent<SceneManagementPlay>();
        level.pauseMenu = scenes.pauseMenu = Make("PauseMenu", canvas);
        scenes.anim = scenes.pauseMenu.AddComponent<Animator>();
        scenes.pauseButton = Make("PauseButton", canvas);
        scenes.pauseButton.AddComponent<Button>();
        manager.AddComponent<AdsManager>();
        var kills = manager.AddComponent<KillCounter>();
        kills.killCounter = Child<TMP_Text>("KillCounter", canvas);
        var health = manager.AddComponent<HealthBar>();
        health.canvas = Make("HealthCanvas", canvas);
        health.img = Child<Image>("HealthFill", health.canvas);
        var spawner = manager.AddComponent<Spawner>();
        spawner.trans = Make("SpawnPoint", x: 8).transform;

        // Both menus are made before Player, which reads restartMenu and winMenu. Called any
        // earlier, Player would get nulls and throw on restartMenu.AddComponent.
        level.restartMenu = Make("RestartMenu", canvas);
        kills.killCounterGameOver = Child<TMP_Text>("KillCounterGameOver", level.restartMenu);
        level.winMenu = Make("WinMenu", canvas);
        level.apply = Make("ApplyButton", level.winMenu).AddComponent<ApplyCoin>();
        // The same button is both the coin script's btn and Level's twoXButton.
        level.twoXButton = coin.btn = Child<Button>("TwoXButton", level.winMenu);

        // Made before Player, which copies this field into movement.joystick. It sits at the
        // canvas origin, so a drag at (x, y) reads as (x, y) / 100.
        level.joystick = Make("Joystick", canvas).AddComponent<Joystick>();
        level.Player();
        level.portal = Make("Portal", x: -4, y: 1);
        level.portal.AddComponent<BoxCollider2D>();
        level.portal.AddComponent<Portal>().text = Make("PortalHint", level.portal);

        // Built after the manager, because each enemy's coinScript points at it. Instantiate
        // remaps only references inside the copied tree, so every copy keeps this live manager.
        level.enemyPrefab = Engine.Prefab(Enemy(manager));
        // enemyPrefab is not public, so it is set by reflection, as a GameObject[] holding the
        // single prefab.
        Serialize(spawner, "enemyPrefab", new[] { level.enemyPrefab });
        return level;
    }

    void Player()
    {
        // Stands at y 1 with a 1 by 2 box, so its bottom rests on the floor's top at y 0.
        player = Make("BlueWarrior", x: 0, y: 1, tag: "Player");
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        movement = player.AddComponent<CharacterMovement>();
        fight = player.AddComponent<FightPlay>();
        movement.rb = player.AddComponent<Rigidbody2D>();
        movement.anim = player.AddComponent<Animator>();
        fight.anim = Child<Animator>("Arms", player);
        fight.mv = movement;
        movement.joystick = joystick;
        movement.restartMenuGO = restartMenu;
        // The restart menu's Animator is added here, so restartMenu must already be set.
        movement.restartMenu = restartMenu.AddComponent<Animator>();
        movement.winMenu = winMenu;
        // The legs are tagged Player and carry bodies of their own; the host reads the left leg's
        // x to decide when the portal is reached.
        movement.leftLeg = Make("LeftLeg", player, -0.3f, -0.5f, "Player");
        movement.rightLeg = Make("RightLeg", player, 0.3f, -0.5f, "Player");
        movement.leftLeg.AddComponent<Rigidbody2D>();
        movement.rightLeg.AddComponent<Rigidbody2D>();
        movement.playerPos = Make("GroundCheck", player, 0, -1).transform;
        movement.positionRadius = 0.3f;
        movement.ground = 1 << GroundLayer;
        // An empty holder whose two children sit one unit right and one unit left of the player.
        var nyak = Make("nyak", player);
        Make("distanceToPlayerRight", nyak, 1);
        Make("distanceToPlayerLeft", nyak, -1);
        rightArm = movement.rightArm = Arm("RightArm");
        movement.rightDownerArm = Arm("RightDownerArm");

        // One sword on each side for every sword of the shop, in the shop's order.
        rightSwords = movement.rightSword = new[] { Sword("SwordRight0", 0.8f), Sword("SwordRight1", 0.8f) };
        leftSwords = movement.leftSword = new[] { Sword("SwordLeft0", -0.8f), Sword("SwordLeft1", -0.8f) };
        // Two slash effects per side, as with the swords.
        fight.slashR = new[] { Child<ParticleSystem>("SlashRight0", player), Child<ParticleSystem>("SlashRight1", player) };
        fight.slashL = new[] { Child<ParticleSystem>("SlashLeft0", player), Child<ParticleSystem>("SlashLeft1", player) };
    }

    /// <summary>
    /// Balance turns its body force * deltaTime of the way each frame; at the host's dt of 0.05 and
    /// force 10, that is half the remaining angle per frame.
    /// </summary>
    Balance Arm(string name)
    {
        var arm = Make(name, player, 0.3f, 0.5f);
        arm.AddComponent<Rigidbody2D>();
        var balance = arm.AddComponent<Balance>();
        balance.force = 10;
        return balance;
    }

    GameObject Sword(string name, float x)
    {
        var sword = Make(name, player, x, 0.5f);
        // Swords start hidden. The host strikes with whichever one is active, and its First call
        // throws if none has been shown.
        sword.SetActive(false);
        sword.AddComponent<BoxCollider2D>();
        var attack = sword.AddComponent<AttackPlay>();
        // Links each sword back to the player's FightPlay, so fight must be set before Sword is
        // called.
        attack.fg = fight;
        attack.damage = 1;
        attack.blood = Child<ParticleSystem>("Blood", sword);
        return sword;
    }

    /// <summary>The enemy prefab: "Test" carries the follower, the fighter, its two zones and its sword.</summary>
    static GameObject Enemy(GameObject manager)
    {
        var root = Make("RedWarriorLVL1");
        // Sits one unit above the root and is tagged Enemy; the host finds a copy by the path
        // RedWarriorLVL1(Clone)/Test.
        var body = Make("Test", root, 0, 1, "Enemy");
        body.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        body.AddComponent<Rigidbody2D>();
        var follow = body.AddComponent<EnemyFollowPlayerPlay>();
        follow.anim = body.AddComponent<Animator>();
        follow.maxHp = 5;
        follow.imgValue = 20;
        // destroy, img and the other references into this tree are rewired by Instantiate to each
        // copy. coinScript points outside the tree, so it stays on the live manager.
        follow.destroy = root;
        follow.img = Child<Image>("HealthBar", body);
        follow.coinScript = manager;
        follow.floatingTransform = Make("TextPoint", body, 0, 1.5f);
        // The floating text is its own prefab, kept out of the scene and outside this tree, so
        // every enemy copy shares it. Its Text child is added after it has left the scene.
        follow.floatingText = Engine.Prefab(Make("FloatingText"));
        follow.floatingText.AddComponent<DestroyInSecounds>();
        Child<TextMesh>("Text", follow.floatingText);
        follow.playerPos = Make("GroundCheck", body, 0, -1).transform;
        follow.positionRadius = 0.3f;
        // Two masks: layer 8, the floor, and layer 9, that is 256 and 512.
        follow.ground = new LayerMask[] { 1 << GroundLayer, 1 << (GroundLayer + 1) };
        // agroRange and moveSpeed are not public, so they are set by reflection. A name the type
        // does not declare makes GetField return null and the call throw.
        Serialize(follow, "agroRange", 20f);
        Serialize(follow, "moveSpeed", 2f);

        var fight = body.AddComponent<EnemyFightPlay>();
        fight.efp = follow;
        fight.anim = Child<Animator>("Arms", body);
        fight.slashR = Child<ParticleSystem>("SlashRight", body);
        fight.slashL = Child<ParticleSystem>("SlashLeft", body);
        // Side 1 is the zone one unit right of the body and side 2 the zone one unit left. The
        // host reports the player to a zone when it is within 0.6 of that zone's centre.
        Make("ZoneRight", body, 1).AddComponent<Colliders>().side = 1;
        Make("ZoneLeft", body, -1).AddComponent<Colliders>().side = 2;
        follow.swordR = Child<SpriteRenderer>("SwordRight", body);
        follow.swordL = Child<SpriteRenderer>("SwordLeft", body);
        // Each enemy sword gets its own EnemyAtackPlay with a Blood child.
        foreach (var sword in new[] { follow.swordR, follow.swordL })
            sword.gameObject.AddComponent<EnemyAtackPlay>().blood = Child<ParticleSystem>("Blood", sword.gameObject);
        return root;
    }
}
