/*
 * Sequences the app: a fade in on launch, the first round, restarts from the start button, and a
 * fade out before quitting. The start button stays locked while a round runs and is unlocked only
 * by the field's end callback.
 */
using UnityEngine;
using System.Collections;

public class GameMasterController : MonoBehaviour {
	private readonly Color itsFadeColor = new Color(0.93333F, 0.93333F, 0.93333F);

	public GameFieldController	itsGameField;
	public UiButtonSwitcher		itsStartButton;
	public UiButtonSwitcher		itsAudioButton;
	public UiButtonSwitcher		itsWinSizeButton;
	public UiButtonSwitcher		itsHelpButton;
	public UiButtonSwitcher		itsQuitButton;
	
	
	void Awake() {
		itsGameField.SetDelegate(GameEnded);
		// The fader calls this start delegate, which asks for a color fade with 0.3 that hands
		// over to Opening.
		GlobalFader.SetStartDelegate( () => {
			GlobalFader.FadeColor(0.3F, itsFadeColor, Opening);
		} );
	}
	
	private void Opening() {
		GlobalFader.FadeIn(0.1F, () => {
			StartCoroutine("OpeningSequence");
		} );
	}
	
	private IEnumerator OpeningSequence() {
		yield return new WaitForSeconds(0.1F);
		// Input is enabled only after the fade, and the start button is left out because a round
		// begins at once.
		GetComponent<MouseClickDispatcher>().SetActive(true);
		itsAudioButton.SetInteractable(true);
		itsWinSizeButton.SetInteractable(true);
		itsHelpButton.SetInteractable(true);
		itsQuitButton.SetInteractable(true);
		itsGameField.GameStart();
	}

	public void CommandStart() {
		itsStartButton.SetInteractable(false);
		StartCoroutine("GameStartSequence");
	}
	
	private IEnumerator GameStartSequence() {
		yield return null;
		itsGameField.GameReset();
		yield return new WaitForSeconds(0.2F);
		itsGameField.GameStart();
	}
	
	public void CommangQuit() {
		// Input is cut at once so no click lands during the shutdown waits.
		GetComponent<MouseClickDispatcher>().SetActive(false);
		StartCoroutine("EndingSequence1");
	}
	
	private IEnumerator EndingSequence1() {
		yield return null;
		itsStartButton.SetInteractable(false);
		itsAudioButton.SetInteractable(false);
		itsWinSizeButton.SetInteractable(false);
		itsHelpButton.SetInteractable(false);
		itsQuitButton.SetInteractable(false);
		yield return new WaitForSeconds(0.2F);
		itsGameField.GameReset();
		yield return new WaitForSeconds(0.1F);
		GlobalFader.FadeOut(0.1F, itsFadeColor, () => {
			StartCoroutine("EndingSequence2");
		} );
	}
	
	private IEnumerator EndingSequence2() {
		yield return new WaitForSeconds(0.1F);
		// Application.Quit has no effect in the editor, so the quit is only logged there.
		if (Application.isEditor) {
			print("QUIT");
		} else {
			Application.Quit();
		}
	}
	
	private void GameEnded() {
		itsStartButton.SetInteractable(true);
	}
}
