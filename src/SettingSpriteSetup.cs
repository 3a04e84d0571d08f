using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skins the settings panel and its audio and window-size dialogs once in Awake, then removes
/// itself; the child names below must match the hierarchy or Find returns null and the next access
/// throws.
/// </summary>
public class SettingSpriteSetup : MonoBehaviour {

	void Awake () {
		var itsButtonSprite = DialogSpriteProvider.GetButtons();
		var itsLabelSprite = DialogSpriteProvider.GetUiLabel();
		var itsFrameSprite = DialogSpriteProvider.GetFrame();

		var itsSettingPanel = transform.Find ("SettingPanel");
		var itsAudioWindow = itsSettingPanel.Find ("AudioWindow");
		var itsWinSizeWindow = itsSettingPanel.Find ("WinSizeWindow");
		itsSettingPanel.GetComponent<Image> ().sprite = DialogSpriteProvider.GetPlane ();
		itsAudioWindow.GetComponent<Image> ().sprite = itsFrameSprite [0];
		itsAudioWindow.Find ("AudioLabel").GetComponent<Image> ().sprite = itsLabelSprite [0];
		UiSpriteUtil.SetupSliderT (itsAudioWindow.Find ("AudioVolumeSlider"), DialogSpriteProvider.GetSlider ());
		UiSpriteUtil.SetupButtonS (itsAudioWindow.Find ("CloseButton"), itsButtonSprite, 0);

		itsWinSizeWindow.GetComponent<Image> ().sprite = itsFrameSprite [0];
		itsWinSizeWindow.Find ("WinSizeLabel").GetComponent<Image> ().sprite = itsLabelSprite [1];
		UiSpriteUtil.SetupButtonS (itsWinSizeWindow.Find ("CloseButton"), itsButtonSprite, 0);
		UiSpriteUtil.SetupTogglesT (itsWinSizeWindow, DialogSpriteProvider.GetToggle());

		// Removing only this component leaves the skinned objects in place; it has no work after
		// Awake.
		Destroy (this);
	}

}
