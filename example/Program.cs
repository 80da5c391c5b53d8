// The start: reads the player's commands from standard input, one a line, and prints what the
// screen shows after each. The scripts' own log (Debug.Log, print) goes to standard error.
using System;
using UnityEngine;

var host = new Host ();
Console.WriteLine (host.Show ());
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	Console.WriteLine (host.Do (line));
}
