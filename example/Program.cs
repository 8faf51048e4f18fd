// The example host: starts the game at the menu, then runs the player's commands from standard input, one a line
using System;
using UnityEngine;

Host.Start ();
Console.WriteLine (Host.Screen ());
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null)
	Console.WriteLine (Host.Do (line));
