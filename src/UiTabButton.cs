using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the page buttons of a tab row; a click on button n sends page n - 1 to the delegate.
/// </summary>
public class UiTabButton : MonoBehaviour {
	public Button[]	itsTabButton;
	
	private System.Action<int> itsPageSignal;
	
	
	private void Awake() {
		for (int i = 0; i < itsTabButton.Length; i ++) {
			int thePage = i;
			itsTabButton[i].onClick.AddListener(() => itsPageSignal.Invoke(thePage));
		}
	}
	
	public void SetDelegate(System.Action<int> thePageSignal) {
		itsPageSignal = thePageSignal;
	}
}
