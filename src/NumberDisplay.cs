using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number with digit sprites, one Image a place, the highest place first.
/// </summary>
public class NumberDisplay : MonoBehaviour {
	public Image[]	itsDigitImage;
	
	private Sprite[] itsDigitSprite;
	
	
	/// <summary>
	/// Glyphs 0–9 are the digits and 10 the cleared state. Needs no Awake, so it may come first.
	/// </summary>
	public void SetDigitSprites(Sprite[] theSprites) {
		itsDigitSprite = theSprites;
		ResetValue();
	}
	
	public void SetValue(int theValue) {
		for (int i = itsDigitImage.Length - 1; 0 <= i; i --) {
			itsDigitImage[i].sprite = itsDigitSprite[theValue % 10];
			theValue /= 10;
		}
	}
	
	public void ResetValue() {
		for (int i = 0; i < itsDigitImage.Length; i ++) {
			itsDigitImage[i].sprite = itsDigitSprite[10];
		}
	}
}
