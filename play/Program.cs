using System;
using UnityEngine;

// Starts the game on a scene (Menu when none is named) and reads commands, one a line.
Scenes.Register();
string scene = args.Length > 0 ? args[0] : SceneNames.Menu;
if (!Engine.Scenes.ContainsKey(scene))
{
    Console.WriteLine("no scene " + scene);
    return;
}
Engine.Load(scene);
Engine.Frame();
Console.Write(Host.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(Host.Do(line));
}
PlayerPrefs.Save();
