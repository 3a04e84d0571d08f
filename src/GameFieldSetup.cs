/*
 * Sizes the field's backing frame to 18 cell pitches of 0.28 units, two more than the 16-cell row,
 * then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldSetup : MonoBehaviour {	
	private void Awake() {
		Transform theTrans = transform;
		SetupWithSize(theTrans, GameSpriteProvider.GetCellFrame(), 0.28F * 18F, 0.28F * 18F);
		Destroy(this);
	}
	
	private void SetupWithSize(Transform theTransform, Sprite theSprite, float theWidth, float theHeight) {
		SpriteRenderer theRenderer = theTransform.GetComponent<SpriteRenderer>();
		theRenderer.sprite = theSprite;
		theRenderer.size = new Vector2(theWidth, theHeight);
	}
}
