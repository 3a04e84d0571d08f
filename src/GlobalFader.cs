/*
 * Runs a screen-covering fade with one Image, driven through static methods that act on the
 * instance that last ran Awake. A static phase gates requests: FadeIn and FadeColor are accepted
 * only when closed, and FadeOut only when open. A refused request calls its callback at once. An
 * accepted request stores one callback, starts a coroutine that changes alpha or colour by speed
 * times frame time, and calls the callback when done.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// フェードイン/アウト
/// </summary>
public class GlobalFader : MonoBehaviour {

	//
	// [パラメータ設定]

	// 延長遅延
	public float itsDelayTime;


	//
	// [内部パラメータ設定]

	// 画面の黒塗り用イメージ
	Image itsImage;


	//
	// [内部パラメータ]

	// 自身のインスタンス
	static GlobalFader itsInstance;
	// 開放状態のカラー
	static Color itsDefaultColor;
	// フェードアウト色
	static Color itsFadeColor;
	// フェード速度
	static float itsFadeSpeed;
	// フェードの状態
	static enumFaderPhase itsPhase;
	// 動作終了通知
	static Action itsDoneSignal;


	// フェードの状態
	enum enumFaderPhase
	{
		INIT,
		// 閉じた状態
		CLOSE,
		// 開いた状態
		OPEN,
		// フェードインシーケンス動作中
		FADEIN,
		// フェードアウトシーケンス動作中
		FADEOUT,
		// カラー変更中
		FADECOLOR
	}


	void Awake () {
		// 自身のインスタンスを登録する
		itsInstance = this;

		// イメージを取得する
		itsImage = GetComponent<Image> ();
		// The authored colour becomes the default fade-out colour before the image is made fully
		// opaque, so the scene starts covered.
		Color theColor = itsImage.color;
		itsDefaultColor = theColor;
		theColor.a = 1f;
		itsImage.color = theColor;
		itsImage.enabled = true;

		// 状態を更新する
		itsPhase = enumFaderPhase.CLOSE;
	}

	void Start() {
		// 起動通知を送る
		StartCoroutine ("OpeningSequence");
	}


	/// <summary>
	/// オープニングシーケンス
	/// </summary>
	IEnumerator OpeningSequence(){
		// Without a delay it still waits one frame, so a callback set through SetStartDelegate in
		// another object's Start is in place before it is read.
		if( 0f < itsDelayTime ){
			yield return new WaitForSeconds( itsDelayTime );
		}else{
			yield return null;
		}
		SendDoneSignal ();
	}


	//
	// [パブリックメソッド]

	/// <summary>
	/// 表示開始
	/// </summary>
	/// <param name="theFadeTime">フェード時間</param>
	/// <param name="theDoneSignal">終了通知</param>
	public static void FadeIn(float theFadeTime, Action theDoneSignal){
		if (itsPhase == enumFaderPhase.CLOSE) {
			// Times below 0.1 s become 0.1; for example, 0.5 s gives speed 2, which clears alpha
			// in about 30 frames at 60 fps.
			itsFadeSpeed = 1f / Mathf.Max(theFadeTime, 0.1f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADEIN;
			itsInstance.StartCoroutine ("FadeInSequence");
		} else {
			print ("GlobalFader: FadeIn denied");
			theDoneSignal ();
		}
	}

	/// <summary>
	/// フェードインシーケンス
	/// </summary>
	IEnumerator FadeInSequence(){
		// フェードイン
		Color theCurrentColor = itsImage.color;
		float theAlpha = 1f;
		// The frame times of these two frames are not counted, so the fade steps begin afterwards.
		yield return null;
		yield return null;
		while (0f < theAlpha) {
			theAlpha -= (itsFadeSpeed * Time.deltaTime);
			theCurrentColor.a = Mathf.Max (theAlpha, 0f);
			itsImage.color = theCurrentColor;
			yield return null;
		}

		// オブジェクトを無効化して状態を更新する
		itsImage.enabled = false;
		itsPhase = enumFaderPhase.OPEN;
		SendDoneSignal ();
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="theFadeTime">フェード時間</param>
	/// <param name="theDoneSignal">終了通知</param>
	public static void FadeOut(float theFadeTime, Action theDoneSignal){
		FadeOut (theFadeTime, itsDefaultColor, theDoneSignal);
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="theFadeTime">フェード時間</param>
	/// <param name="theTargetColor">フェードアウト色</param>
	/// <param name="theDoneSignal">終了通知</param>
	public static void FadeOut(float theFadeTime, Color theTargetColor, Action theDoneSignal){
		if (itsPhase == enumFaderPhase.OPEN) {
			itsFadeColor = theTargetColor;
			itsFadeSpeed = 1f / Mathf.Max (theFadeTime, 0.1f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADEOUT;
			itsInstance.StartCoroutine ("FadeOutSequence");
		} else {
			print ("GlobalFader: FadeOut denied");
			theDoneSignal ();
		}
	}

	/// <summary>
	/// フェードアウトシーケンス
	/// </summary>
	IEnumerator FadeOutSequence(){
		// フェードアウトについて
		Color theCurrentColor = itsFadeColor;
		float theAlpha = 0f;
		yield return null;
		yield return null;
		itsImage.enabled = true;
		while (theAlpha < 1f) {
			theAlpha += (itsFadeSpeed * Time.deltaTime);
			theCurrentColor.a = Mathf.Min(theAlpha, 1f);
			itsImage.color = theCurrentColor;
			yield return null;
		}

		// 状態を更新する
		itsPhase = enumFaderPhase.CLOSE;
		SendDoneSignal ();
	}

	/// <summary>
	/// カラー変更
	/// </summary>
	/// <param name="theFadeTime">フェード時間</param>
	/// <param name="theTargetColor">フェードアウト色</param>
	/// <param name="theDoneSignal">終了通知</param>
	public static void FadeColor(float theFadeTime, Color theTargetColor, Action theDoneSignal){
		if (itsPhase == enumFaderPhase.CLOSE) {
			itsFadeColor = theTargetColor;
			itsFadeSpeed = 1f / Mathf.Max (theFadeTime, 0.1f);
			itsDoneSignal = theDoneSignal;
			itsPhase = enumFaderPhase.FADECOLOR;
			itsInstance.StartCoroutine ("FadeColorSequence");
		} else {
			print ("GlobalFader: FadeColor denied");
			theDoneSignal ();
		}
	}

	/// <summary>
	/// カラー変更シーケンス
	/// </summary>
	IEnumerator FadeColorSequence(){
		// カラー変更について
		Color theStartColor = itsImage.color;
		float theRate = 0f;
		yield return null;
		yield return null;
		while (theRate < 1f) {
			theRate += (itsFadeSpeed * Time.deltaTime);
			// Lerp clamps the rate, so the final step lands exactly on the target colour, alpha
			// included.
			Color theCurrentColor = Color.Lerp (theStartColor, itsFadeColor, theRate);
			itsImage.color = theCurrentColor;
			yield return null;
		}

		// 状態を更新する
		itsPhase = enumFaderPhase.CLOSE;
		SendDoneSignal ();
	}

	/// <summary>
	/// 通知を送る
	/// </summary>
	private void SendDoneSignal(){
		if( itsDoneSignal != null ){
			// The callback is cleared before it is invoked, so a callback that starts another fade
			// keeps the callback it stores.
			Action theDoneSignal = itsDoneSignal;
			itsDoneSignal = null;
			theDoneSignal ();
		}
	}

	/// <summary>
	/// 通知先を変更する
	/// </summary>
	public static void SetStartDelegate(Action theDoneSignal){
		// Replaces any pending callback; if set before the opening delay ends, it is the one
		// called then.
		itsDoneSignal = theDoneSignal;
	}

}
