// The start: dotnet run --project example -- MODE [EVENT ...]
// Builds the level in difficulty MODE (0, 1 or 2), runs its first frame, plays each EVENT in order,
// then prints the PlayerPrefs that the level wrote and the scene's objects.
using System;
using System.Linq;
using UnityEngine;

scenemanager manager = LevelScene.Build(int.Parse(args[0]));
Engine.Run(Time.deltaTime);
foreach (string evenement in args.Skip(1))
	LevelScene.Play(manager, evenement);

Console.WriteLine("PlayerPrefs:");
foreach (var pref in Engine.Prefs.OrderBy(p => p.Key))
	Console.WriteLine("  " + pref.Key + " = " + pref.Value);
Console.WriteLine("Scene:");
foreach (Transform placed in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
	Console.WriteLine("  " + placed.name + " " + placed.position);
