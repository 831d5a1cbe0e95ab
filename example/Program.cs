// The start: does the engine's part (loads the events, builds the scene, runs the frames) and sets the
// scripts going. The player walks across Concrete, Steel and Grass in the sun and back in the rain.
using System;
using UnityEngine;

Scene.LoadEvents();
Scene.BuildManager();
Scene.BuildGround("Concrete", 1);
Scene.BuildGround("Steel", 3);
Scene.BuildGround("Grass", 5);
Transform player = Scene.BuildPlayer(new Vector3(0.1f, 0.5f, 0));

const float frame = 1 / 60f, speed = 1.5f;
FootstepsSystem.SetSun();
Console.WriteLine("sun");
for (int i = 0; i < 480; i++)
{
    if (i == 240)
    {
        FootstepsSystem.SetRain();
        Console.WriteLine("rain");
    }
    player.position += new Vector3(i < 240 ? speed * frame : -speed * frame, 0, 0);
    FootstepsSystem.DetectGround();
    Engine.RunFrame(frame);
}
