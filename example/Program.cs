// The start: plays the game with the keys typed on standard input, a line at a time, and prints the screen after each.
using System;

Game.Load();
Console.Write(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null && Game.Type(line))
{
    Console.Write(Game.Screen());
}
if (line == null)
{
    SceneLoader.instance.QuitGame();
}
