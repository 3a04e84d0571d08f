/*
 * Drives a volume slider for the AudioVolumeManager and LoopAudio on the same object. Slider
 * events set a target position, and one coroutine moves the applied position toward it while a
 * looping test sound plays. When the left button is up and the target is reached, it saves the
 * setting and fades the sound out. Start seeds the slider and text from the manager's 0–1000
 * position, shown divided by ten.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// オーディオ音量設定
/// </summary>
public class AudioVolumeSettingSd : MonoBehaviour {

	//
	// [パラメータ設定]

	// 音量スライダー
	public Slider itsAudioVolumeSlider;
	// 数値表示
	public Text itsAudioVolumeDisplay;
	// 起動時に直接操作できる場合はtrueを設定する
	public bool isSelfAvail;


	// オーディオ音量管理
	AudioVolumeManager itsAudioVolumeManager;
	// ループオーディオ
	LoopAudio itsLoopAudio;
	// 目標の音量位置
	float itsTargetPosition;
	// 現在の音量位置
	float itsCurrentPosition;
	// 操作可能状態
	bool isOperationAvail;
	// テスト音のON/OFF
	bool isAudioTestOn;


	void Awake(){
		itsAudioVolumeManager = GetComponent<AudioVolumeManager> ();
		itsLoopAudio = GetComponent<LoopAudio> ();
	}

	void Start(){
		// 設定を初期化する
		itsTargetPosition = itsAudioVolumeManager.RefVolumePosition ();
		itsCurrentPosition = itsTargetPosition;
		itsAudioVolumeSlider.SetValueWithoutNotify (itsCurrentPosition);
		if (itsAudioVolumeDisplay) {
			itsAudioVolumeDisplay.text = (itsCurrentPosition / 10f).ToString ("N0");
		}

		// 操作可能状態にする
		SetOperationAvail(isSelfAvail);
	}

	/// <summary>
	/// オーディオ音量設定の制御
	/// </summary>
	/// <param name="theValue">操作の可否</param>
	public void SetOperationAvail(bool theValue){
		isOperationAvail = theValue;
		itsAudioVolumeSlider.interactable = theValue;
	}

	/// <summary>
	/// オーディオ音量の設定
	///  ※スライダーのイベントに登録する
	/// </summary>
	/// <param name="theValue">音量位置</param>
	public void ChangeAudioVolume(float theValue){
		// While disabled, slider moves neither change the target nor start the test sound.
		if (isOperationAvail) {
			// The target is stored first, so the ramp sees it even when no button is held.
			itsTargetPosition = theValue;
			// テスト音の出力
			if (! isAudioTestOn) {
				// isAudioTestOn keeps a single sequence running, and later slider events only move
				// the target it chases.
				itsLoopAudio.PlayAudio (0.25f);
				isAudioTestOn = true;
				StartCoroutine ("AudioTestSequence");
			}
			if (itsAudioVolumeDisplay) {
				itsAudioVolumeDisplay.text = (Mathf.RoundToInt(theValue / 10f)).ToString ();
			}
		}
	}


	//
	// [アイドリングシーケンス]

	IEnumerator AudioTestSequence(){
		while (Input.GetMouseButton (0) || (itsTargetPosition != itsCurrentPosition)) {
			if (itsTargetPosition != itsCurrentPosition) {
				if (itsTargetPosition < itsCurrentPosition) {
					// At 4000 per second and 60 fps each step is about 67, so a full 0–1000 sweep
					// takes about a quarter second; the clamp stops overshoot.
					itsCurrentPosition -= 4000f * Time.deltaTime;
					if (itsCurrentPosition < itsTargetPosition) {
						itsCurrentPosition = itsTargetPosition;
					}
				} else {
					itsCurrentPosition += 4000f * Time.deltaTime;
					if (itsTargetPosition < itsCurrentPosition) {
						itsCurrentPosition = itsTargetPosition;
					}
				}
				itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
			}
			yield return null;
		}

		// マウスボタンが放されて、音量も目標値に到達したら音量を保存してオーディオを停止する
		yield return new WaitForSeconds (0.1f);
		itsAudioVolumeManager.SavePrefs ();
		isAudioTestOn = false;
		itsLoopAudio.StopAudio (0.5f);
	}

}
