/*
 * Plays lvl0 for at most 60 seconds of 0.05-second frames. The sceneLoaded handler rebuilds Level
 * on each lvl0 load and clears it for any other scene, which ends the loop. Each pass reports
 * contacts for the current enemy copy and the portal, feeds the stick and attacks, then runs one
 * frame. The last line prints the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The host's part: loads "lvl0", plays it with stick drags and button presses, and reports the
// contacts that Unity's physics would report when objects come within reach.
const float dt = 0.05f;
Level level = null;
SceneManager.sceneLoaded += (scene, mode) => level = scene.name == "lvl0" ? Level.Layout() : null;
Engine.scenes.AddRange(new[] { "Menu", "lvl0" });
SceneManager.LoadScene("lvl0");
// The load happens only at the end of this frame, which runs Layout; the loop needs level set by
// then.
Engine.Frame(dt);

var touching = new HashSet<(GameObject, GameObject)>();
// A pair's first near report sends Enter and enters touching. Triggers then get Stay while near
// and Exit on leaving. Collisions get only Enter, and their pair is dropped silently when they
// part.
void Contact(GameObject receiver, GameObject other, bool near, string message, bool trigger = true)
{
    var collider = other.GetComponent<Collider2D>();
    object argument = trigger ? collider : new Collision2D(collider);
    if (near && touching.Add((receiver, other))) receiver.SendMessage(message + "Enter2D", argument);
    else if (near && trigger) receiver.SendMessage(message + "Stay2D", argument);
    else if (!near && touching.Remove((receiver, other)) && trigger) receiver.SendMessage(message + "Exit2D", argument);
}
void Drag(float x, float y) => level.joystick.OnDrag(new PointerEventData { position = new Vector2(x, y) });

float won = -1;
for (float t = 0; level != null && t < 60; t += dt)
{
    var player = level.player;
    // Instantiate names copies with (Clone); this is null while no enemy copy is active.
    var enemy = GameObject.Find("/RedWarriorLVL1(Clone)/Test");
    bool inReach = enemy != null && Math.Abs(enemy.transform.position.x - player.transform.position.x) < 1.6f;
    if (enemy != null)
    {
        foreach (var zone in new[] { "ZoneRight", "ZoneLeft" }.Select(n => enemy.transform.Find(n).gameObject))
            Contact(zone, player, Math.Abs(zone.transform.position.x - player.transform.position.x) < 0.6f, "OnTrigger");
        // The enemy's swing meets the player for half of every second while in reach.
        foreach (var sword in new[] { "SwordRight", "SwordLeft" }.Select(n => enemy.transform.Find(n).gameObject))
            Contact(sword, player, inReach && sword.GetComponent<SpriteRenderer>().enabled && t % 1 < 0.5f, "OnCollision", false);
        var mySword = level.rightSwords.Concat(level.leftSwords).First(s => s.activeInHierarchy);
        bool facing = level.movement.onRight == enemy.transform.position.x > player.transform.position.x;
        Contact(mySword, enemy, inReach && facing && level.fight.fighting, "OnCollision", false);
    }
    Contact(level.portal, player, level.movement.leftLeg.transform.position.x < level.portal.transform.position.x + 0.5f, "OnTrigger");

    if (t >= 0.5f && t < 1f) Drag(10, 45);                   // raise the sword arm
    else if (CharacterMovement.killCounter > 0 && won < 0) Drag(-100, 0); // walk to the portal
    else level.joystick.OnPointerUp(new PointerEventData());
    if (inReach && CharacterMovement.killCounter == 0 && t % 0.5f < dt) level.fight.Attack();
    if (won < 0 && CharacterMovement.mapDone) won = t;
    // won holds the time at which mapDone first turned true. With won at 10.0, this fires once, at
    // the frame near t 11.0, the only one within dt/2 of it.
    if (won >= 0 && Math.Abs(t - won - 1) < dt / 2) level.apply.Play();
    Engine.Frame(dt);
}
Console.WriteLine($"Kills: {CharacterMovement.killCounter}, hp: {CharacterMovement.hp}, saved coins: {PlayerPrefs.GetInt("Coin")}, scene: {SceneManager.GetActiveScene().name}");
