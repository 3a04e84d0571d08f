/*
 * Opens at most one settings window, audio or window size, over a shared panel; an open call works
 * only when none is open and a close call only for the window that is.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {
	public GameObject	itsPanel;
	public GameObject	itsAudioWindow;
	public GameObject	itsWinSizeWindow;
	
	private enum enumSettingPhase {INIT, CLOSE, AUDIO, WINSIZE}
	private enumSettingPhase itsPhase;
	
	
	/// <summary>
	/// Until Start sets CLOSE, the phase is INIT and every open and close call is ignored.
	/// </summary>
	void Start() {
		itsPhase = enumSettingPhase.CLOSE;
	}
	
	public void OpenAudio() {
		if (itsPhase == enumSettingPhase.CLOSE) {
			itsPhase = enumSettingPhase.AUDIO;
			itsPanel.SetActive(true);
			itsAudioWindow.SetActive(true);
		}
	}
	
	public void CloseAudio() {
		if (itsPhase == enumSettingPhase.AUDIO) {
			itsPhase = enumSettingPhase.CLOSE;
			itsAudioWindow.SetActive(false);
			itsPanel.SetActive(false);
		}
	}
	
	public void OpenWinSize() {
		if (itsPhase == enumSettingPhase.CLOSE) {
			itsPhase = enumSettingPhase.WINSIZE;
			itsPanel.SetActive(true);
			itsWinSizeWindow.SetActive(true);
		}
	}
	
	public void CloseWinSize() {
		if (itsPhase == enumSettingPhase.WINSIZE) {
			itsPhase = enumSettingPhase.CLOSE;
			itsWinSizeWindow.SetActive(false);
			itsPanel.SetActive(false);
		}
	}
}
