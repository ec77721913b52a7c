// Plays the game: loads scene0, then for each input line runs its frames and prints the game's status.
using System;
using UnityEngine;

Scenes.Register();
Engine.Load("scene0");
// Reads until end of input; blank lines run nothing.
for (string line; (line = Console.ReadLine()) != null;)
	if (line.Trim() != "")
		Console.WriteLine(Scenes.Play(line));
