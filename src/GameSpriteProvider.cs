/*
 * Cuts the game-field sprites from one texture on wake and serves them through static getters:
 * cell faces, digits, button states, labels, result banners, the cell frame, the hover mark and
 * the title. All use a centered pivot, 200 pixels per unit and full-rect meshes; only the cell
 * frame has a border.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour {
	public Texture2D	itsBaseTexture;
	
	private static Sprite[] itsCellBody = new Sprite[13];
	private static Sprite[] itsUiDigits = new Sprite[12];
	private static Sprite[] itsUiButtons = new Sprite[20];
	private static Sprite[] itsUiLabel = new Sprite[2];
	private static Sprite[] itsResult = new Sprite[2];
	
	private static Sprite itsCellMark;
	private static Sprite itsCellFrame;
	private static Sprite itsTitle;
	
	
	private void Awake() {
		Vector2 thePivot = new Vector2(0.5F, 0.5F);
		float thePPU = 200F;
		float thePPU2 = 200F;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		
		Rect theRect;
		int i;
		// Cell faces 0 to 9 lie in one row at y 463, 50 pixels apart starting at x 1; the field
		// shows face n for a count of n.
		for (i = 0; i < 10; i ++) {
			theRect = new Rect(i * 50 + 1, 463, 48, 48);
			itsCellBody[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType);
		}
		// Faces 10 to 12 start a second row at y 413: x = i * 50 - 499 gives 1, 51 and 101, and
		// the mark follows at 151.
		for (i = 10; i < 13; i ++) {
			theRect = new Rect(i * 50 - 499, 413, 48, 48);
			itsCellBody[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType);
		}
		
		for (i = 0; i < 12; i ++) {
			theRect = new Rect(i * 42 + 1, 257, 40, 50);
			itsUiDigits[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU, 0, theMeshType);
		}
		
		for (i = 0; i < 4; i ++) {
			int theY = 194 - i * 64;
			theRect = new Rect(170, theY, 84, 60);
			itsUiButtons[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU2, 0, theMeshType);
			// Each row holds a wide 84-pixel sprite at x 170 in entry i and four 60-pixel ones
			// from x 258 in entry j * 4 + i, so entry 9 is column 2, row 1, at x 322, y 130.
			for (int j = 1; j < 5; j ++) {
				theRect = new Rect((j - 1) * 64 + 258, theY, 60, 60);
				itsUiButtons[j * 4 + i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePPU2, 0, theMeshType);
			}
		}
		
		itsUiLabel[0] = Sprite.Create(itsBaseTexture, new Rect(1, 227, 58, 28), thePivot, thePPU2, 0, theMeshType);
		itsUiLabel[1] = Sprite.Create(itsBaseTexture, new Rect(61, 227, 28, 28), thePivot, thePPU2, 0, theMeshType);
		itsResult[0] = Sprite.Create(itsBaseTexture, new Rect(2, 363, 196, 48), thePivot, thePPU2, 0, theMeshType);
		itsResult[1] = Sprite.Create(itsBaseTexture, new Rect(2, 313, 196, 48), thePivot, thePPU2, 0, theMeshType);
		
		Vector4 theBorder = new Vector4(56, 56, 56, 56);
		itsCellFrame = Sprite.Create(itsBaseTexture, new Rect(0, 0, 168, 168), thePivot, thePPU, 0, theMeshType, theBorder);
		itsCellMark = Sprite.Create(itsBaseTexture, new Rect(151, 413, 48, 48), thePivot, thePPU, 0, theMeshType);
		itsTitle = Sprite.Create(itsBaseTexture, new Rect(201, 363, 298, 98), thePivot, thePPU, 0, theMeshType);
	}

	public static Sprite[] GetCellBody() {
		return itsCellBody;
	}
	
	public static Sprite[] GetUiDigits() {
		return itsUiDigits;
	}
	
	public static Sprite[] GetUiButtons() {
		return itsUiButtons;
	}
	
	public static Sprite[] GetUiLabel() {
		return itsUiLabel;
	}
	
	public static Sprite[] GetResult() {
		return itsResult;
	}
	
	public static Sprite GetCellMark() {
		return itsCellMark;
	}
	
	public static Sprite GetCellFrame() {
		return itsCellFrame;
	}
	
	public static Sprite GetTitle() {
		return itsTitle;
	}
}
