/*
 * On Awake, fills the game UI's number displays, labels, title and buttons with sprites from
 * GameSpriteProvider, looked up by child name, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup: MonoBehaviour {

	void Awake () {
		var theNumber = GameSpriteProvider.GetUiDigits ();
		var theLabel = GameSpriteProvider.GetUiLabel ();
		var theButton = GameSpriteProvider.GetUiButtons ();

		var theUiTop = transform;
		theUiTop.Find ("BugRemainDisplay").GetComponent<NumberDisplay> ().SetDigitSprites (theNumber);
		theUiTop.Find ("TryRemainDisplay").GetComponent<NumberDisplay> ().SetDigitSprites (theNumber);
		theUiTop.Find ("BugRemainLabel").GetComponent<Image> ().sprite = theLabel [1];
		theUiTop.Find ("TryRemainLabel").GetComponent<Image> ().sprite = theLabel [0];

		theUiTop.Find ("GameTitle").GetComponent<Image> ().sprite = GameSpriteProvider.GetTitle ();

		// Each button passes a different index into the shared button sprite array, in steps of
		// four from 0 to 16.
		UiSpriteUtil.SetupButtonS (theUiTop.Find ("StartButton"), theButton, 0);
		UiSpriteUtil.SetupButtonS (theUiTop.Find ("QuitButton"), theButton, 16);
		UiSpriteUtil.SetupButtonS (theUiTop.Find ("HelpButton"), theButton, 12);
		UiSpriteUtil.SetupButtonS (theUiTop.Find ("AudioButton"), theButton, 8);
		UiSpriteUtil.SetupButtonS (theUiTop.Find ("WinSizeButton"), theButton, 4);

		Destroy (this);
	}

}
