/*
 * Drives one square of the field: it keeps the cell's count and bug flag, shows the matching
 * sprite when clicked, and reports opens and hover changes through static callbacks shared by
 * every cell. Only a cell in the active phase, set by SetCell, reacts to clicks.
 */
using UnityEngine;
using System.Collections;

public class GameCellController : MonoBehaviour {
	private readonly Vector3 itsAngleR = new Vector3(0F, 0F, - 2.5F);
	private readonly Vector3 itsAngleC = new Vector3(0F, 0F, 0F);
	private readonly Vector3 itsAngleL = new Vector3(0F, 0F, 2.5F);
	
	private Transform itsTransform;
	private SpriteRenderer itsBodyRenderer;
	private SpriteRenderer itsMarkRenderer;
	private BoxCollider2D itsCollider;
	private MouseClickReceiver itsMouseReceiver;

	private int itsCount = 0;
	private bool itsBugFlag = false;
	private bool itsReflectFlag = false;
	private bool itsMarkFlag = false;

	private enum enumCellPhase {INIT, STANDBY, ACTIVE, OPEND, BLOCK}
	private enumCellPhase itsPhase = enumCellPhase.INIT;
	
	private int itsId = 0;
	
	private static Sprite[] itsSprite;
	private static Sprite itsMarkSprite;
	private static System.Action<bool> itsOpenSignal;
	private static System.Action<int> itsEnterSignal;
	
	
	private void Awake() {
		itsTransform = transform;
		itsBodyRenderer = GetComponent<SpriteRenderer>();
		itsMarkRenderer = itsTransform.Find("CellMark").GetComponent<SpriteRenderer>();
		itsCollider = GetComponent<BoxCollider2D>();
		itsMouseReceiver = GetComponent<MouseClickReceiver>();
		GetComponent<MouseClickReceiver>().SetDelegate(CellClicked, null, CellEnter, null);
		itsPhase = enumCellPhase.STANDBY;
	}
	
	/// <summary>
	/// Only stores state and arms the receiver; the body sprite is not shown here, only when the
	/// cell is clicked.
	/// </summary>
	public void SetCell(int theCount, bool theBugFlag) {
		itsCount = theCount;
		itsBugFlag = theBugFlag;
		itsMouseReceiver.itsTargetType = 1;
		itsPhase = enumCellPhase.ACTIVE;
	}
	
	public void ResetCell() {
		itsBodyRenderer.enabled = false;
		itsBugFlag = false;
		itsReflectFlag = false;
		itsMouseReceiver.itsTargetType = 0;
		itsPhase = enumCellPhase.STANDBY;
	}
	
	public void BlockCell() {
		itsMouseReceiver.itsTargetType = 0;
		itsPhase = enumCellPhase.BLOCK;
	}
	
	/// <summary>
	/// Shows sprite 11 only on bug cells that were never opened, because CellClicked clears the
	/// flag on opened ones, then starts the wobble loop.
	/// </summary>
	public void ReflectCell() {
		if (itsBugFlag) {
			itsBodyRenderer.sprite = itsSprite[11];
			itsBodyRenderer.enabled = true;
			itsBugFlag = false;
			itsReflectFlag = true;
			StartCoroutine("ReflectSequence");
		}
	}
	
	/// <summary>
	/// Every 0.7 to 1.5 seconds the cell tilts right, left, right, left for 0.1 seconds each and
	/// settles upright; clearing itsReflectFlag in ResetCell ends the loop at its next check, so
	/// one more wobble can still play.
	/// </summary>
	private IEnumerator ReflectSequence() {
		while (itsReflectFlag) {
			yield return new WaitForSeconds(Random.Range(0.7F, 1.5F));
			itsTransform.localEulerAngles = itsAngleR;
			yield return new WaitForSeconds(0.1F);
			itsTransform.localEulerAngles = itsAngleL;
			yield return new WaitForSeconds(0.1F);
			itsTransform.localEulerAngles = itsAngleR;
			yield return new WaitForSeconds(0.1F);
			itsTransform.localEulerAngles = itsAngleL;
			yield return new WaitForSeconds(0.1F);
			itsTransform.localEulerAngles = itsAngleC;
		}
	}

	/// <summary>
	/// Touches the renderer only when the mark state changes, so the field can call this on all
	/// cells at every hover.
	/// </summary>
	public void CellMark(bool theMark) {
		if (theMark != itsMarkFlag) {
			itsMarkRenderer.enabled = theMark;
			itsMarkFlag = theMark;
		}
	}
		
	private void CellClicked(int theButton) {
		if (itsPhase == enumCellPhase.ACTIVE) {
			// Bug cells show sprite 12; others show the sprite indexed by their count, so a count
			// of 3 shows sprite 3.
			itsBodyRenderer.sprite = itsSprite[(itsBugFlag) ? 12 : itsCount];
			itsBodyRenderer.enabled = true;
			itsMouseReceiver.itsTargetType = 0;
			itsPhase = enumCellPhase.OPEND;
			itsOpenSignal.Invoke(itsBugFlag);
			// Clearing the flag after reporting keeps ReflectCell from marking this bug again at
			// game end.
			itsBugFlag = false;
		}
	}
	
	private void CellEnter(bool theEnterFlag) {
		itsEnterSignal.Invoke((theEnterFlag) ? itsId : - 1);
	}

	public void SetId(int theId) {
		itsId = theId;
		itsMarkRenderer.sprite = itsMarkSprite;
	}
	
	public static void SetupCells(System.Action<bool> theOpenSignal, System.Action<int> theEnterSignal) {
		itsOpenSignal = theOpenSignal;
		itsEnterSignal = theEnterSignal;
		itsSprite = GameSpriteProvider.GetCellBody();
		itsMarkSprite = GameSpriteProvider.GetCellMark();
	}
}
