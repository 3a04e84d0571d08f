using System;
using UnityEngine;

// The start: loads the scene, then runs one typed command a line until Quit or the end of input.
GameScene theScene = GameScene.Load();
Console.Write(theScene.Screen());
string theLine;
while (!Application.isQuitCalled && (theLine = Console.ReadLine()) != null) {
	try {
		theScene.Command(theLine);
	} catch (Exception theError) when (theError is FormatException || theError is IndexOutOfRangeException) {
		// A line short of a word or a number is answered; it does not end the game.
		Console.WriteLine("Not understood: " + theError.Message);
	}
	Console.Write(theScene.Screen());
}
// Closing the window quits the application too, which writes the preferences.
if (!Application.isQuitCalled) {
	PlayerPrefs.Save();
}
