using UnityEngine;

/// <summary>
/// オーディオ音量管理
/// </summary>
public class AudioVolumeManager : MonoBehaviour {

	//
	// [パラメータ設定]

	// 音量保存用のキー
	public string itsPrefsKey;
	// 既定値
	public int itsDefaultPosition;


	// 現在の音量位置
	int itsCurrentPosition;


	/// <summary>
	/// The position is clamped to 0..1000 both when restored and when defaulted, so a bad saved
	/// value cannot go out of range.
	/// </summary>
	void Awake(){
		// 音量保存用のキーがあれば過去の設定を復元
		if (0 < itsPrefsKey.Length) {
			// An empty key skips PlayerPrefs entirely, both here and in SavePrefs.
			itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
		} else {
			itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
		}
		SetAudioVolume (itsCurrentPosition);
	}


	/// <summary>
	/// 音量位置の設定
	/// </summary>
	/// <param name="thePosition">音量位置</param>
	public void SetVolumePosition(int thePosition){
		itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
		SetAudioVolume (itsCurrentPosition);
	}

	/// <summary>
	/// 線形スケールの音量(0~1)を指数スケールの音量位置(0~1000)に変換する
	/// </summary>
	/// <param name="theLinearPosition">線形スケールの音量位置</param>
	/// <returns>指数スケールの音量位置</returns>
	public int LinearToPosition(float theLinearPosition){
		// Inverse of SetAudioVolume: 0 maps to 0, 1 maps to 1000, and 0.1 maps to log101(11),
		// about 520.
		return Mathf.RoundToInt( Mathf.Log(theLinearPosition * 100f + 1f, 101f) * 1000f );
	}

	/// <summary>
	/// 現在の音量位置を返す
	/// </summary>
	public int RefVolumePosition(){
		return itsCurrentPosition;
	}

	/// <summary>
	/// 音量位置を保存する
	/// </summary>
	public void SavePrefs(){
		// Only writes to PlayerPrefs; the code here does not call PlayerPrefs.Save.
		if (0 < itsPrefsKey.Length) {
			PlayerPrefs.SetInt (itsPrefsKey, itsCurrentPosition);
		}
	}


	//
	// [特別メソッド]

	/// <summary>
	/// 音量の設定
	/// </summary>
	/// <param name="thePosition">音量位置</param>
	void SetAudioVolume(int thePosition){
		// The exponential curve maps 0 to 0 and 1000 to 1; the midpoint 500 gives
		// (sqrt(101)-1)/100, about 0.09.
		AudioListener.volume = Mathf.Clamp01((Mathf.Pow (101f, thePosition * 0.001f) - 1f) / 100f);
	}

}
