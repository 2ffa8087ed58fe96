// The host's part: boots the game, then runs one command a line from standard input (see README).
using System;

GameHost.Boot();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string output = GameHost.Run(line);
	if (output.Length > 0)
		Console.WriteLine(output.TrimEnd());
}
