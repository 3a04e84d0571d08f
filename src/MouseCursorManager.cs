/*
 * Sets the system cursor by index, using the Windows texture set on a Windows player and the other
 * set elsewhere, and skips repeats.
 */
using UnityEngine;

/// <summary>
/// マウスカーソル変更対象
/// </summary>
public class MouseCursorManager : MonoBehaviour {

	// マウスカーソルイメージ: Mac用[ステータス順(上から) 0:標準 1:Pointer 2:Moveing]
	public Texture2D[] itsCursorM;
	// マウスカーソルイメージ: Win用[ステータス順(上から) 0:標準 1:Pointer 2:Moveing]
	public Texture2D[] itsCursorW;
	// ホットスポット設定
	public Vector2[] itsHotspot;



	Texture2D[] itsCursor;          // 実際に使用するマウスカーソルイメージ
	int itsCursorCount;         // 配列の要素数
	int itsCurrentCursor = -1;	// 設定済みのカーソル
	readonly CursorMode itsCursorMode;



	// 表示するカーソルをシステムにセットする
	public void SetCursor(int theCursorIndex){
		// The per-platform array is built on the first call, and its length comes from itsCursorM,
		// so itsCursorW and itsHotspot need at least as many entries.
		if( itsCursorCount == 0 ){
			// 初めて呼ばれたとき
			itsCursorCount = itsCursorM.Length;
			itsCursor = new Texture2D [itsCursorCount];
			for (int theCnt = 0; theCnt < itsCursorCount; theCnt++) {
				if( Application.platform == RuntimePlatform.WindowsPlayer ){
					itsCursor [theCnt] = itsCursorW [theCnt];
				}else {
					itsCursor [theCnt] = itsCursorM [theCnt];
				}
			}
		}
		if (theCursorIndex != itsCurrentCursor) {
			itsCurrentCursor = theCursorIndex;
			Cursor.SetCursor (itsCursor [itsCurrentCursor], itsHotspot [itsCurrentCursor], itsCursorMode);
		}
	}

}
