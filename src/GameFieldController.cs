/*
 * Runs rounds on a 16 by 16 field: it clones a template into 256 cells, scatters bugs, gives each
 * cell the bug count of the 7 by 7 square around it, and tallies hits and tries as cells report
 * opens. After a clear or a fail it blocks the cells, reveals leftover bugs and fires the end
 * callback.
 */
using UnityEngine;
using System.Collections;

public class GameFieldController : MonoBehaviour {
	public NumberDisplay	itsTryRemainDisplay;
	public NumberDisplay	itsBugRemainDisplay;
	public ResultDisplay	itsGameResultDisplay;
	public GameObject		itsBaseCell;
	
	private GameCellController[] itsGameCell = new GameCellController[256];
	private RandomOrder itsRandomOrder = new RandomOrder(256);
	private int itsBugRemain;
	private int itsTryRemain;

	private int itsMarkPosition = -1;
	private readonly int itsBugMax = 10;
	private readonly int itsTryMax = 50;
	
	private System.Action itsGameEndSignal;
	
	
	void Start() {
		string theNameBase = itsBaseCell.name + "_";
		Transform theTrans = itsBaseCell.transform.parent;
		GameCellController.SetupCells(CellOpend, CellEnter);
		itsBaseCell.name = theNameBase + "00_00";
		itsGameCell[0] = itsBaseCell.GetComponent<GameCellController>();
		itsGameCell[0].SetId(0);
		
		int x, y;
		for (int i = 1; i < 256; i ++) {
			x = i % 16;
			y = i / 16;
			var theCell = Instantiate(itsBaseCell, theTrans) as GameObject;
			theCell.name = theNameBase + x.ToString("D2") + "_" + y.ToString("D2");
			theCell.transform.localPosition = new Vector3(x * 0.28F, y * 0.28F, - 0.2F);
			itsGameCell[i] = theCell.GetComponent<GameCellController>();
			itsGameCell[i].SetId(i);
		}
	}
	
	public void GameStart() {
		// The 22 by 22 grid pads the field with 3 cells per side so the 7 by 7 stamp never leaves
		// it: position 0 maps to 69, lowest write 0; position 255 maps to 414, highest write 483.
		int[] theGrid = new int[22 * 22];
		itsRandomOrder.ShuffleOrder();
		for (int i = 0; i < 484; i ++) {
			theGrid[i] = 0;
		}
		
		int thePosition;
		int theArrayId;
		for (int i = 0; i < itsBugMax; i ++) {
			// Counts agree with bug flags only while Invert(i) gives the cell whose itsRandomOrder
			// value is i.
			thePosition = itsRandomOrder.Invert(i);
			theArrayId = (thePosition / 16 + 3) * 22 + (thePosition % 16 + 3);
			for (int k = - 3; k < 4; k ++) {
				theGrid[theArrayId + k + 66] += 1;
				theGrid[theArrayId + k + 44] += 1;
				theGrid[theArrayId + k + 22] += 1;
				theGrid[theArrayId + k] += 1;
				theGrid[theArrayId + k - 22] += 1;
				theGrid[theArrayId + k - 44] += 1;
				theGrid[theArrayId + k - 66] += 1;
			}
		}
		
		for (int i = 0; i < 256; i ++) {
			itsGameCell[i].SetCell(theGrid[(i / 16 + 3) * 22 + (i % 16 + 3)], (itsRandomOrder[i] < itsBugMax));
		}

		itsBugRemain = itsBugMax;
		itsTryRemain = itsTryMax;
		itsBugRemainDisplay.SetValue(itsBugRemain);
		itsTryRemainDisplay.SetValue(itsTryRemain);
		
		AudioClipPlayer.PlayStart();
	}
		
	private void CellOpend(bool theHitFlag) {
		if (theHitFlag) {
			itsBugRemain --;
			itsBugRemainDisplay.SetValue(itsBugRemain);
			AudioClipPlayer.PlayHit();
		} else {
			AudioClipPlayer.PlayFail();
		}
		itsTryRemain --;
		itsTryRemainDisplay.SetValue(itsTryRemain);
		
		// Bugs are checked first, so finding the last bug on the last try counts as a clear.
		if (itsBugRemain <= 0) {
			GameEnd(true);
		} else if (itsTryRemain <= 0) {
			GameEnd(false);
		}
	}
	
	private void CellEnter(int theId) {
		// Repeated reports for the same cell are skipped, avoiding a pass over all 256 cells.
		if (theId != itsMarkPosition) {
			if (theId < 0) {
				for (int i = 0; i < 256; i ++) {
					itsGameCell[i].CellMark(false);
				}
			} else {
				// The marked window is the same 7 by 7 square used for counts, cut off at the
				// field edge, so id 0 marks x and y 0 to 3.
				int xmin = Mathf.Max(theId % 16 - 3, 0);
				int xmax = Mathf.Max(theId % 16 + 3, 0);
				int ymin = Mathf.Max(theId / 16 - 3, 0);
				int ymax = Mathf.Max(theId / 16 + 3, 0);
				int x, y;
				for (int i = 0; i < 256; i ++) {
					x = i % 16;
					y = i / 16;
					itsGameCell[i].CellMark((xmin <= x) && (x <= xmax) && (ymin <= y) && (y <= ymax));
				}
			}
			itsMarkPosition = theId;
		}
	}

	private void GameEnd(bool theClearFlag) {
		itsGameResultDisplay.ShowResult(theClearFlag);
		for (int i = 0; i < 256; i ++) {
			itsGameCell[i].BlockCell();
		}
		StartCoroutine("GameEndSequence", theClearFlag);
	}
		
	/// <summary>
	/// Waits 0.3 seconds before the end sound and 0.2 more before revealing bugs, then one frame
	/// before calling the end callback, which GameMasterController uses to unlock its start button.
	/// </summary>
	private IEnumerator GameEndSequence(bool theClearFlag) {
		yield return new WaitForSeconds(0.3F);
		if (theClearFlag) {
			AudioClipPlayer.PlayClear();
		} else {
			AudioClipPlayer.PlayDeadend();
		}
		yield return new WaitForSeconds(0.2F);
		for (int i = 0; i < 256; i ++) {
			itsGameCell[i].ReflectCell();
		}
		yield return null;
		itsGameEndSignal.Invoke();
	}
	
	public void GameReset() {
		for (int i = 0; i < 256; i ++) {
			itsGameCell[i].ResetCell();
		}
		itsBugRemainDisplay.ResetValue();
		itsTryRemainDisplay.ResetValue();
		itsGameResultDisplay.HideResult();
	}
	
	public void SetDelegate(System.Action theGameEndSignal) {
		itsGameEndSignal = theGameEndSignal;
	}
}
