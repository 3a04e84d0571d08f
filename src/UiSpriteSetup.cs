using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skins the title UI once in Awake, then removes itself. Each button gets a start index into the
/// shared button sprite array, spaced four apart.
/// </summary>
public class UiSpriteSetup: MonoBehaviour {

	void Awake () {
		var itsNumber = GameSpriteProvider.GetUiDigits ();
		var itsLabel = GameSpriteProvider.GetUiLabel ();
		var itsButton = GameSpriteProvider.GetUiButtons ();

		var itsUiTop = transform;
		itsUiTop.Find ("BugRemainDisplay").GetComponent<NumberDisplay> ().SetDigitSprites (itsNumber);
		itsUiTop.Find ("TryRemainDisplay").GetComponent<NumberDisplay> ().SetDigitSprites (itsNumber);
		itsUiTop.Find ("BugRemainLabel").GetComponent<Image> ().sprite = itsLabel [1];
		itsUiTop.Find ("TryRemainLabel").GetComponent<Image> ().sprite = itsLabel [0];

		itsUiTop.Find ("GameTitle").GetComponent<Image> ().sprite = GameSpriteProvider.GetTitle ();

		UiSpriteUtil.SetupButtonS (itsUiTop.Find ("StartButton"), itsButton, 0);
		// Indices 0, 4, 8, 12 and 16 assume the button array holds at least 20 sprites.
		UiSpriteUtil.SetupButtonS (itsUiTop.Find ("QuitButton"), itsButton, 16);
		UiSpriteUtil.SetupButtonS (itsUiTop.Find ("HelpButton"), itsButton, 12);
		UiSpriteUtil.SetupButtonS (itsUiTop.Find ("AudioButton"), itsButton, 8);
		UiSpriteUtil.SetupButtonS (itsUiTop.Find ("WinSizeButton"), itsButton, 4);

		Destroy (this);
	}

}
