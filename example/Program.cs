using System;
using UnityEngine;

// The start: loads the scene, then runs one typed command a line until Quit or the end of input.
GameScene theScene = GameScene.Load();
Console.Write(theScene.Screen());
string theLine;
while (!Application.isQuitCalled && (theLine = Console.ReadLine()) != null) {
	theScene.Command(theLine);
	Console.Write(theScene.Screen());
}
// Closing the window quits the application too, which writes the preferences.
if (!Application.isQuitCalled) {
	PlayerPrefs.Save();
}
