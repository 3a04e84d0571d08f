/*
 * While SetActive(true) is in effect, polls the mouse each frame and casts a Physics2D ray at the
 * cursor's world point from the main camera, taking the MouseClickReceiver on the hit collider. It
 * tracks the hovered receiver to send MouseIn and MouseOut, optional stay messages and clicks from
 * button 0 or 1, plus optional hold messages to the clicked receiver. Each receiver's cursor type
 * goes to the cursor manager and the type-change callback only when it changes. While inactive, a
 * hovered receiver gets MouseOut and the type resets to 0.
 */
using UnityEngine;

/// <summary>
/// マウスイベント転送: Updateの頻度でマウスイベントを調べる(SetActiveでトリガーの有無を設定可能)
/// シーンに一つ配置する
/// オプション設定
///  Stay通知: 同じオブジェクトの上でとどまり続けているときにStay通知する
///  Hold通知: マウスボタンが押され続けているときにHold通知する
/// </summary>
public class MouseClickDispatcher : MonoBehaviour {

	// Stay通知が有効であればtrue
	public bool isStayMessageEnable;
	// Hold通知が有効であればtrue
	public bool isHoldMessageEnable;
	// 登録されているマウスカーソルを使う場合
	public MouseCursorManager itsMouseCursorManager;

	
	// カメラ参照
	Camera itsCamera;
	// 現在のホバー端末
	MouseClickReceiver itsCurrentReceiver;
	// Raycast対象
	readonly Vector2 itsZeroVector = Vector2.zero;
	// 前回クリック時のマウス位置
	Vector3 itsMousePosition = new Vector3(-1f, -1f, 0f);
	// 前回クリック時の時間
	float itsMouseTime;
	// マウスカーソルの状態: 0:標準(変更なし),	1:ボタン,	2:掴む
	int itsTargetType = -1;
	// ホールド対象
	MouseClickReceiver itsHoldReceiver;
	// ホールドボタン
	int itsHoldButton = -1;
	// 静止検証フラグ
	bool itsStayFlag;
	// 画面内判定用のビューポート範囲
	readonly Rect itsUnitRect = new Rect(0, 0, 1, 1);
	// マウスイベント送信ON/OFF: 一時的に休止したいときはfalseを設定する
	bool isActive;
	// マウスカーソルタイプ通知
	System.Action <int> itsTypeChangeSignal;


	void Awake(){
		itsTypeChangeSignal = DummyDelegate;
	}

	void Start(){
		itsCamera = Camera.main;
	}

	void Update(){
		if (isActive) {
			// Raycastでマウス位置にあるオブジェクトを見つける
			// ※2Dは奥行き方向(HITされるオブジェクト数/パフォーマンス)を考慮してコライダーを可能な限り縮小すること
			RaycastHit2D theHit;
			MouseClickReceiver theReceiver;
			int theButtonIndex;
			Vector3 theMousePos = Input.mousePosition;
			// A position outside the camera's 0–1 viewport counts as hovering nothing, so moving
			// off-screen sends MouseOut.
			if (itsUnitRect.Contains (itsCamera.ScreenToViewportPoint (theMousePos))) {
				// A zero direction makes the ray test only the point under the cursor.
				theHit = Physics2D.Raycast (itsCamera.ScreenToWorldPoint (Input.mousePosition), itsZeroVector);
				if (theHit.collider != null) {
					theReceiver = theHit.collider.GetComponent<MouseClickReceiver>();
				} else {
					theReceiver = null;
				}
			} else {
				theReceiver = null;
			}

			if (theReceiver != null) {
				if (itsCurrentReceiver != null) {
					if (theReceiver != itsCurrentReceiver) {
						itsCurrentReceiver.MouseOut ();
						itsCurrentReceiver = theReceiver;
						SetTargetType(itsCurrentReceiver.MouseIn ());
						itsStayFlag = false;
					} else if (isStayMessageEnable) {
						itsCurrentReceiver.MouseOver ();
					}
				} else {
					itsCurrentReceiver = theReceiver;
					SetTargetType(itsCurrentReceiver.MouseIn ());
					itsStayFlag = false;
				}

				// マウスボタンの取得
				if (Input.GetMouseButtonDown(0)) {
					theButtonIndex = 0;
				} else if (Input.GetMouseButtonDown (1)) {
					theButtonIndex = 1;
				} else {
					theButtonIndex = -1;
				}

				// マウスイベント
				if (0 <= theButtonIndex) {
					float theSystemTime = Time.time;
					// A press within 0.5 s of the last one, on the same receiver (stay flag still
					// set) and under 3 pixels away, adds 10: a left double-click arrives as 10 and
					// a right one as 11.
					if (theSystemTime < itsMouseTime + 0.5f) {
						if (itsStayFlag) {
							if ((theMousePos - itsMousePosition).magnitude < 3f) {
								theButtonIndex += 10;
							}
						}
					}
					theReceiver.MouseButton (theButtonIndex);
					itsMousePosition = theMousePos;
					itsMouseTime = theSystemTime;
					itsStayFlag = true;
					itsHoldButton = theButtonIndex;
					itsHoldReceiver = theReceiver;
				} else {
					if (0 <= itsHoldButton) {
						// The % 10 maps the double-click codes 10 and 11 back to buttons 0 and 1,
						// while hold messages keep the code given to MouseButton.
						if (Input.GetMouseButton (itsHoldButton % 10)) {
							if (isHoldMessageEnable) {
								itsHoldReceiver.MouseHold (itsHoldButton);
							}
						} else {
							itsHoldButton = -1;
							itsHoldReceiver = null;
						}
					}
				}

				// タイプ設定を取得する
				SetTargetType(itsCurrentReceiver.RefTargetType ());

			} else {
				// 対象外の場所にホバーしたとき
				if (itsCurrentReceiver != null) {
					itsCurrentReceiver.MouseOut ();
					SetTargetType(0);
					itsCurrentReceiver = null;
					itsStayFlag = false;
				}
				// Hold tracking continues after the cursor leaves every receiver, so a drag
				// started on a receiver keeps getting MouseHold until release.
				if (0 <= itsHoldButton) {
					if (Input.GetMouseButton (itsHoldButton % 10)) {
						if (isHoldMessageEnable) {
							itsHoldReceiver.MouseHold (itsHoldButton);
						}
					} else {
						itsHoldButton = -1;
						itsHoldReceiver = null;
					}
				}
			}

		} else if (itsCurrentReceiver != null) {
			itsCurrentReceiver.MouseOut ();
			SetTargetType(0);
			itsCurrentReceiver = null;
		}
	}

	// マウスカーソルの変更
	private void SetTargetType(int theType){
		if (theType != itsTargetType) {
			itsTargetType = theType;
			if( itsMouseCursorManager != null ){
				itsMouseCursorManager.SetCursor (itsTargetType);
			}
			itsTypeChangeSignal (itsTargetType);
		}
	}

	// Delegate未設定時の既定値
	private void DummyDelegate(int theType){}

	/// <summary>
	/// マウスカーソルタイプ通知先の設定
	/// </summary>
	/// <param name="theDelegate">マウスカーソルタイプ通知</param>
	public void SetTypeChangeDelegate(System.Action <int> theDelegate){
		itsTypeChangeSignal = theDelegate;
	}

	/// <summary>
	/// 制御: trueでクリック有効
	/// </summary>
	/// <param name="theValue">update制御: ture/false</param>
	public void SetActive(bool theValue){
		isActive = theValue;
	}

}
