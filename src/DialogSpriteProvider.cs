/*
 * Cuts the dialog and menu sprites out of one texture when the component wakes and hands them out
 * through static getters, so setup scripts elsewhere can fetch them without a reference to this
 * object. All sprites use a centered pivot, 200 pixels per unit and full-rect meshes; the ones
 * given a border can be stretched by slicing.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour {
	public Texture2D	itsBaseTexture;
	
	/// <summary>
	/// The arrays exist from type load, so a getter called before Awake returns the right array
	/// with null entries; getters return the arrays themselves, not copies.
	/// </summary>
	private static Sprite[] itsButtons = new Sprite[8];
	private static Sprite[] itsTabLabel = new Sprite[4];
	private static Sprite[] itsSlider = new Sprite[3];
	private static Sprite[] itsToggle = new Sprite[2];
	private static Sprite[] itsUiLabel = new Sprite[2];
	private static Sprite[] itsFrame = new Sprite[2];
	
	private static Sprite itsTabLine;
	private static Sprite itsPlane;
	
	
	private void Awake() {
		Vector2 thePivot = new Vector2(0.5F, 0.5F);
		float thePPU = 200F;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Vector4 theBorder16 = new Vector4(16F, 16F, 16F, 16F);
		Vector4 theBorder9 = new Vector4(9F, 9F, 9F, 9F);
		Rect theRect;
		// Each pass fills one row, rows 64 pixels apart at y 194, 130, 66 and 2; plain buttons
		// come from x 258, bordered buttons from x 130 into entries 4 to 7, and 124-pixel tab
		// labels from x 2.
		for (int i = 0; i < 4; i ++) {
			int theY = 194 - i * 64;
			theRect = new Rect(258, theY, 60, 60);
			itsButtons[i]     = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType);
			theRect = new Rect(130, theY, 60, 60);
			itsButtons[i + 4] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType, theBorder16);
			theRect = new Rect(2, theY, 124, 60);
			itsTabLabel[i]    = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType);
		}
		
		itsSlider[0] = Sprite.Create(itsBaseTexture, new Rect(322, 42, 36, 36), thePivot, thePPU, 0, theMeshType, theBorder9);
		// The second slider entry reuses the first sprite rather than cutting another.
		itsSlider[1] = itsSlider[0];
		itsSlider[2] = Sprite.Create(itsBaseTexture, new Rect(362, 42, 36, 36), thePivot, thePPU, 0, theMeshType);
		itsToggle[0] = Sprite.Create(itsBaseTexture, new Rect(324, 4, 32, 32), thePivot, thePPU, 0, theMeshType);
		itsToggle[1] = Sprite.Create(itsBaseTexture, new Rect(372, 12, 16, 16), thePivot, thePPU, 0, theMeshType);
		itsUiLabel[0] = Sprite.Create(itsBaseTexture, new Rect(322, 194, 124, 60), thePivot, thePPU, 0, theMeshType);
		itsUiLabel[1] = Sprite.Create(itsBaseTexture, new Rect(450, 2, 60, 252), thePivot, thePPU, 0, theMeshType);
		itsFrame[0] = Sprite.Create(itsBaseTexture, new Rect(194, 66, 60, 60), thePivot, thePPU, 0, theMeshType, theBorder16);
		itsFrame[1] = Sprite.Create(itsBaseTexture, new Rect(194, 2, 60, 60), thePivot, thePPU, 0, theMeshType, theBorder16);
		itsTabLine = Sprite.Create(itsBaseTexture, new Rect(194, 194, 60, 60), thePivot, thePPU, 0, theMeshType);
		itsPlane = Sprite.Create(itsBaseTexture, new Rect(194, 130, 60, 60), thePivot, thePPU, 0, theMeshType, theBorder16);
	}
	
	public static Sprite[] GetButtons() {
		return itsButtons;
	}
	
	public static Sprite[] GetTabLabel() {
		return itsTabLabel;
	}
	
	public static Sprite[] GetSlider() {
		return itsSlider;
	}
	
	public static Sprite[] GetToggle() {
		return itsToggle;
	}
	
	public static Sprite[] GetUiLabel() {
		return itsUiLabel;
	}
	
	public static Sprite[] GetFrame() {
		return itsFrame;
	}

	public static Sprite GetTabLine() {
		return itsTabLine;
	}

	public static Sprite GetPlane() {
		return itsPlane;
	}
}
