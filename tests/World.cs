using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world: the stand-in's scene, clock and prefs, and the game's statics
/// as a fresh start of the app has them.
/// </summary>
public abstract class World
{
    protected Level level;

    static readonly (FieldInfo field, object value)[] initialStatics = typeof(CharacterMovement).Assembly.GetTypes()
        .Where(t => t.Namespace == null && t.IsSubclassOf(typeof(MonoBehaviour)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected World()
    {
        Engine.Reset();
        foreach (var (field, value) in initialStatics) field.SetValue(null, value);
    }

    /// <summary>Loads "lvl0" as the example does and runs its first frame.</summary>
    protected Level Load()
    {
        Engine.scenes.AddRange(new[] { "Menu", "lvl0" });
        SceneManager.sceneLoaded += (scene, mode) => level = scene.name == "lvl0" ? Level.Layout() : level;
        SceneManager.LoadScene("lvl0");
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        return level;
    }

    protected static EnemyFollowPlayerPlay Enemy() => GameObject.Find("/RedWarriorLVL1(Clone)/Test")?.GetComponent<EnemyFollowPlayerPlay>();

    protected static void Drag(Joystick stick, float x, float y) => stick.OnDrag(new PointerEventData { position = new Vector2(x, y) });

    /// <summary>Reports a contact as Unity's physics would: triggers get the other collider, collisions a Collision2D.</summary>
    protected static void Touch(GameObject receiver, string message, GameObject other)
    {
        var collider = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
        receiver.SendMessage(message, message.StartsWith("OnCollision") ? new Collision2D(collider) : collider);
    }

    protected static GameObject Make(string name, string tag = "Untagged") => Level.Make(name, tag: tag);

    /// <summary>Runs the action and returns what the game logged meanwhile, errors too.</summary>
    protected static string Log(Action action)
    {
        var writer = new StringWriter();
        var (standard, error) = (Console.Out, Console.Error);
        Console.SetOut(writer);
        Console.SetError(writer);
        try { action(); } finally { Console.SetOut(standard); Console.SetError(error); }
        return writer.ToString();
    }
}
