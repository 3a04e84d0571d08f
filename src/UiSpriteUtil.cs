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
		Button theUiButton = theButton.GetComponent<Button>();
		SpriteState theState = theUiButton.spriteState;
		theState.highlightedSprite = theSprites[theStart + 1];
		theState.pressedSprite = theSprites[theStart + 2];
		theState.disabledSprite = theSprites[theStart + 3];
		theUiButton.spriteState = theState;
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
		foreach (Toggle theToggle in theTransform.GetComponentsInChildren<Toggle>(true)) {
			theToggle.targetGraphic.GetComponent<Image>().sprite = theSprites[0];
			theToggle.graphic.GetComponent<Image>().sprite = theSprites[1];
		}
	}

}
