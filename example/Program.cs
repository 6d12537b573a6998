// Starts the game as Unity would, then takes one command a line from standard input.
using System;

Console.Write (Host.Load ());
string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	if (line.Trim () != string.Empty) {
		Console.Write (Host.Do (line));
	}
}
Console.Write (Host.Do ("quit"));
