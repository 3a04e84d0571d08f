/*
 * Gives a collider object the calls that MouseClickDispatcher makes on hover, click and hold. Each
 * call is forwarded to the delegates set through SetDelegate, or before that, as SendMessage calls
 * to the object's own scripts. Forwarding of enter/exit, stay and hold each depends on a flag. The
 * hover calls return itsTargetType for the cursor.
 */
using UnityEngine;

/// <summary>
/// マウスに反応するオブジェクトが備えていること
/// </summary>
public class MouseClickReceiver : MonoBehaviour {

	// MouseEnter, MouseExit メッセージを送りたい場合はtrue
	// 転送: true: itsMouseEnterSignal(引数) / false: MouseEnter, MouseExit
	public bool isEnterMessageEnable;
	// MouseStay メッセージを送りたい場合はtrue
	// 転送: true: itsMouseStaySignal()		 / false: MouseStay
	public bool isStayMessageEnable;
	// 右クリックを送りたい場合はtrue
	public bool isRightClickEnable;
	// MouseHold メッセージを送りたい場合はtrue
	// 転送: true: itsMouseHoldSignal()	 / false: MouseHold
	public bool isHoldMessageEnable;
	// マウスカーソルの状態 - 0:標準(変更なし), 1:ボタン, 2:掴む
	public int itsTargetType;



	// マウスイベント通知
	System.Action <int> itsMouseClickSignal;
	// マウスホバー通知
	System.Action itsMouseStaySignal;
	// マウスエンター通知
	System.Action <bool> itsMouseEnterSignal;
	// ホールドメッセージ通知
	System.Action <int> itsMouseHoldSignal;
	// Delegate初期化済みの場合true
	bool isUseDelegate;
	

	// 通知設定
	public void SetDelegate(
		System.Action <int> theMouseClickSignal,
		System.Action theMouseStaySignal,
		System.Action <bool> theMouseEnterSignal,
		System.Action <int> theMouseHoldSignal
	){
		isUseDelegate = true;
		if (theMouseClickSignal == null) {
			itsMouseClickSignal = DummyAction;
		} else {
			itsMouseClickSignal = theMouseClickSignal;
		}
		if (theMouseStaySignal == null) {
			// A missing stay, enter or hold delegate turns that message's flag off instead of
			// storing null, so the flag checks below skip calling it.
			isStayMessageEnable = false;
		} else {
			itsMouseStaySignal = theMouseStaySignal;
		}
		if (theMouseEnterSignal == null) {
			isEnterMessageEnable = false;
		} else {
			itsMouseEnterSignal = theMouseEnterSignal;
		}
		if (theMouseHoldSignal == null) {
			isHoldMessageEnable = false;
		} else {
			itsMouseHoldSignal = theMouseHoldSignal;
		}
	}


	// MouseClickDispatcher用
	public void MouseButton(int theButton){
		switch (theButton) {
		case 0:
		case 10:
			break;
		default:
			// Codes other than 0 and 10, such as a right click 1 or a double right click 11, are
			// dropped unless right clicks are enabled.
			if (! isRightClickEnable) {
				return;
			}
			break;
		}

		// Once SetDelegate has run, SendMessage is no longer used for any message.
		if (isUseDelegate) {
			itsMouseClickSignal (theButton);
		} else {
			SendMessage ("MouseClick", theButton, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Called each frame while the pointer stays on this object and the dispatcher's stay option is
	/// on.
	/// </summary>
	public int MouseOver(){
		if (isStayMessageEnable) {
			if (isUseDelegate) {
				itsMouseStaySignal ();
			} else {
				SendMessage ("MouseStay", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}
	public int MouseIn(){
		if (isEnterMessageEnable) {
			if (isUseDelegate) {
				itsMouseEnterSignal (true);
			} else {
				SendMessage ("MouseEnter", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}
	public void MouseOut(){
		if (isEnterMessageEnable) {
			if (isUseDelegate) {
				itsMouseEnterSignal (false);
			} else {
				SendMessage ("MouseExit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	public void MouseHold(int theButton){
		if (isHoldMessageEnable) {
			if (isUseDelegate) {
				itsMouseHoldSignal (theButton);
			} else {
				SendMessage ("MouseHold", theButton, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	public int RefTargetType(){
		return itsTargetType;
	}


	// Delegate未設定時の既定値
	private void DummyAction(int theValue){}

}
