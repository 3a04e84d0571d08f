/*
 * Plays the AudioSource on the same object as a loop with a linear fade. PlayAudio starts or
 * reverses a fade-in, and StopAudio starts a fade-out. One PlaySequence coroutine scales the
 * source's starting volume by a 0–1 rate each frame. When the fade-out reaches zero, it stops the
 * source and returns to OFF.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// オーディオのループ再生
/// </summary>
public class LoopAudio : MonoBehaviour {

	// オーディオソース
	AudioSource itsAudioSource;
	// 本来の音量
	float itsBaseVolume;
	// 音量比
	float itsVolumeRate;
	// 音量変化量
	float itsVolumeSpeed;


	// 処理の状態
	enumLoopAudioPhase itsPhase;
	enum enumLoopAudioPhase {
		OFF,
		START,
		ON,
		STOP
	}

	// 再生中状態
	bool isActive;


	void Start () {
		itsAudioSource = GetComponent<AudioSource> ();
		itsBaseVolume = itsAudioSource.volume;
	}

	/// <summary>
	/// オーディオの再生
	/// </summary>
	/// <param name="theDelay">増加にかかる秒数</param>
	public void PlayAudio(float theDelay){
		switch (itsPhase) {
		case enumLoopAudioPhase.OFF:
			itsPhase = enumLoopAudioPhase.START;
			if (0f < theDelay) {
				itsVolumeRate = 0f;
				itsVolumeSpeed = 1f / theDelay;
			} else {
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
			StartCoroutine ("PlaySequence");
			break;
		// During a fade-out this reverses the fade from the current rate without restarting
		// playback, since the coroutine is still running.
		case enumLoopAudioPhase.STOP:
			itsPhase = enumLoopAudioPhase.START;
			if (0f < theDelay) {
				itsVolumeSpeed = 1f / theDelay;
			} else {
				// A zero delay jumps straight to full rate, and the next frame moves the phase to
				// ON.
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
			break;
		}
	}

	/// <summary>
	/// オーディオの停止
	/// </summary>
	/// <param name="theDelay">減衰にかかる秒数</param>
	public void StopAudio(float theDelay){
		switch (itsPhase) {
		case enumLoopAudioPhase.START:
		case enumLoopAudioPhase.ON:
			itsPhase = enumLoopAudioPhase.STOP;
			if (0f < theDelay) {
				// StopAudio in OFF or STOP does nothing; a delay of 0.5 gives speed 2, so full
				// volume fades out over half a second.
				itsVolumeSpeed = 1f / theDelay;
			} else {
				itsVolumeRate = 0f;
				itsVolumeSpeed = 1f;
			}
			break;
		}
	}


	// ループ再生のシーケンス
	IEnumerator PlaySequence() {
		itsAudioSource.Play ();
		isActive = true;
		while (isActive) {
			switch (itsPhase) {
			case enumLoopAudioPhase.START:
				itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
				if (1f < itsVolumeRate) {
					itsVolumeRate = 1f;
					itsPhase = enumLoopAudioPhase.ON;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				break;
			case enumLoopAudioPhase.STOP:
				itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
				if (itsVolumeRate < 0f) {
					itsVolumeRate = 0f;
					isActive = false;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				break;
			}
			if (isActive) {
				yield return null;
			}
		}
		itsAudioSource.Stop ();
		itsPhase = enumLoopAudioPhase.OFF;
	}
		
}
