/*
 * Shows the round's result banner, sprite 0 for a clear and 1 for a fail, and hides it on reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplay : MonoBehaviour {
	private Image itsImage;
	private Sprite[] itsSprite;
	
	private void Awake() {
		itsImage = GetComponent<Image>();
		itsSprite = GameSpriteProvider.GetResult();
	}
	
	public void ShowResult(bool theStatus) {
		itsImage.sprite = itsSprite[(theStatus) ? 0 : 1];
		itsImage.enabled = true; 
	}
	
	public void HideResult() {
		itsImage.enabled = false;
	}
}
