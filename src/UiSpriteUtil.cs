using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skins UI parts with sprites from the providers.
/// </summary>
public class UiSpriteUtil {

	/// <summary>
	/// The providers cut each button's four states as four rows: normal, highlighted, pressed, disabled.
	/// </summary>
	public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theStart) {
		theButton.GetComponent<Image>().sprite = theSprites[theStart];
		Button itsButton = theButton.GetComponent<Button>();
		SpriteState itsState = itsButton.spriteState;
		itsState.highlightedSprite = theSprites[theStart + 1];
		itsState.pressedSprite = theSprites[theStart + 2];
		itsState.disabledSprite = theSprites[theStart + 3];
		itsButton.spriteState = itsState;
	}

	/// <summary>
	/// Background, fill and handle get sprites 0, 1 and 2.
	/// </summary>
	public static void SetupSliderT(Transform theSlider, Sprite[] theSprites) {
		theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
		theSlider.Find("Fill Area").Find("Fill").GetComponent<Image>().sprite = theSprites[1];
		theSlider.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite = theSprites[2];
	}

	/// <summary>
	/// Every Toggle below, inactive ones too, gets sprite 0 on its background and 1 on its checkmark.
	/// </summary>
	public static void SetupTogglesT(Transform theTransform, Sprite[] theSprites) {
		foreach (Toggle itsToggle in theTransform.GetComponentsInChildren<Toggle>(true)) {
			itsToggle.targetGraphic.GetComponent<Image>().sprite = theSprites[0];
			itsToggle.graphic.GetComponent<Image>().sprite = theSprites[1];
		}
	}

}
