// The start: opens the Menu scene, then plays each input line (see README.md) and prints what the
// player sees.
using System;

Engine.Load ("Menu");
Console.WriteLine (Engine.Show ());
for (string line; (line = Console.ReadLine ()) != null;) {
	Console.WriteLine ("> " + line);
	try {
		Engine.Run (line);
	} catch (Exception e) {
		Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
	}
	Console.WriteLine (Engine.Show ());
}
