using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part for the game in the stand-in engine. It builds level 0, starts
/// from a save whose tutorial is done, and plays a fixed script of touches: sail, fire at the enemy
/// until it sinks, sail into a checkpoint. A line a second tells what the game computed.
/// </summary>
public static class Program
{
    static int frame;
    static EnemyShipFrigate enemy;

    public static void Main()
    {
        Host.SetLevel(0, World.Build);
        PlayerPrefs.SetString("Quest0", "Comp");
        World.Build();
        enemy = GameObject.Find("EnemyShip").GetComponent<EnemyShipFrigate>();
        enemy.rigidbody.drag = 20;
        Play(50);
        Host.SetTouches(Host.Touch(200, 200, TouchPhase.Began));
        Play(1);
        Host.SetTouches(Host.Touch(200, 290, TouchPhase.Moved, 0, 90));
        while (Vector3.Distance(enemy.transform.position, GameObject.FindWithTag("Player").transform.position) > 14 && frame < 1000) Play(1);
        Host.SetTouches();
        for (int shots = 0; enemy.Health > 0 && shots < 15; shots++)
        {
            Host.SetTouches(Host.Touch(930, 90, TouchPhase.Began));
            Play(1);
            Host.SetTouches();
            Play(60);
        }
        Play(250);
        Host.SetTouches(Host.Touch(200, 200, TouchPhase.Began));
        Play(1);
        Host.SetTouches(Host.Touch(200, 290, TouchPhase.Moved, 0, 90));
        while (PlayerPrefs.GetInt("Location") != 2 && frame < 3000) Play(1);
        Host.SetTouches();
        Play(50);
    }

    static void Play(int frames)
    {
        for (int i = 0; i < frames && !Host.QuitRequested; i++)
        {
            Host.Frame();
            if (++frame % 50 != 0) continue;
            GameObject player = GameObject.FindWithTag("Player");
            ShipControl ship = player.GetComponent<ShipControl>();
            Console.WriteLine("t=" + frame / 50 + "s ship " + player.transform.position + " health " + ship.Health + " ammo " + ship.Cannons.Ammo
                + " gold " + ship.Store.Coins + " enemy health " + enemy.Health + (enemy ? "" : " (sunk)") + " at " + enemy.transform.position + " saved Location " + PlayerPrefs.GetInt("Location"));
        }
    }
}
