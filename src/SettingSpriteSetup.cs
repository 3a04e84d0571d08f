/*
 * On Awake, assigns sprites from DialogSpriteProvider to children found by name under
 * SettingPanel, then removes this component. The audio and window-size windows share frame sprite
 * 0 and close-button index 0, with label sprites 0 and 1 respectively. A misnamed child makes Find
 * return null, and the following GetComponent throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSpriteSetup : MonoBehaviour {

	void Awake () {
		var theButtonSprite = DialogSpriteProvider.GetButtons();
		var theLabelSprite = DialogSpriteProvider.GetUiLabel();
		var theFrameSprite = DialogSpriteProvider.GetFrame();

		var theSettingPanel = transform.Find ("SettingPanel");
		var theAudioWindow = theSettingPanel.Find ("AudioWindow");
		var theWinSizeWindow = theSettingPanel.Find ("WinSizeWindow");
		theSettingPanel.GetComponent<Image> ().sprite = DialogSpriteProvider.GetPlane ();
		theAudioWindow.GetComponent<Image> ().sprite = theFrameSprite [0];
		theAudioWindow.Find ("AudioLabel").GetComponent<Image> ().sprite = theLabelSprite [0];
		UiSpriteUtil.SetupSliderT (theAudioWindow.Find ("AudioVolumeSlider"), DialogSpriteProvider.GetSlider ());
		UiSpriteUtil.SetupButtonS (theAudioWindow.Find ("CloseButton"), theButtonSprite, 0);

		theWinSizeWindow.GetComponent<Image> ().sprite = theFrameSprite [0];
		theWinSizeWindow.Find ("WinSizeLabel").GetComponent<Image> ().sprite = theLabelSprite [1];
		UiSpriteUtil.SetupButtonS (theWinSizeWindow.Find ("CloseButton"), theButtonSprite, 0);
		UiSpriteUtil.SetupTogglesT (theWinSizeWindow, DialogSpriteProvider.GetToggle());

		Destroy (this);
	}

}
