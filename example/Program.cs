// Plays the game in a terminal: prints each screen and reads one command a line (see README).
using System;
using UnityEngine;

string prefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
Game game = new Game(prefsFile);
Show(null);
string line;
while (!game.Over && (line = Console.ReadLine()) != null)
{
	if (line.Trim() == "") continue;
	if (Console.IsInputRedirected) Console.WriteLine("> " + line);
	Show(game.Do(line));
}
PlayerPrefs.Save();

void Show(string said)
{
	if (said != null) Console.WriteLine(said);
	foreach (string scene in Engine.Loaded) Console.WriteLine("== scene " + scene + " ==");
	Engine.Loaded.Clear();
	Console.WriteLine("----");
	Console.WriteLine(game.Screen);
	Console.WriteLine("----");
}
