// The start: does the Unity player's part for the game. It builds the scene, runs Awake and Start,
// then turns each line of standard input into a tap (see README.md) and saves PlayerPrefs at the end.
using System;
using UnityEngine;

Scene.Launch();
Player.Run(Console.In);
PlayerPrefs.Save();
