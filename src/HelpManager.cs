/*
 * Shows a four-page help panel, building the page sprites from the texture
 * AlphaTextureUtil.MakeWhiteTexture returns the first time the panel opens; the tab button picks
 * the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {
	public GameObject	itsPanel;
	public Image		itsContent;
	public Texture2D	itsAlphaTexture;
	
	private Sprite[] itsHelpContents;
	private int	itsCurrentPage;
	
	
	void Start() {
		GetComponent<UiTabButton>().SetDelegate(PageMove);
	}
	
	/// <summary>
	/// The page is stored even before sprites exist, so MakeSprites can show it once they do; pages
	/// run 0 to 3.
	/// </summary>
	private void PageMove(int thePage) {
		itsCurrentPage = thePage;
		if (itsHelpContents != null) {
			itsContent.sprite = itsHelpContents[thePage];
		}
	}
	
	public void OpenHelp() {
		if (itsHelpContents == null) {
			MakeSprites();
		}
		itsPanel.SetActive(true);
	}
	
	private void MakeSprites() {
		Texture2D theTexture;
		Vector2 thePivot = new Vector2(0.5F, 0.5F);
		float thePPU = 100F;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		itsHelpContents = new Sprite[4];
		theTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
		for (int i = 0; i < 2; i ++) {
			for (int j = 0; j < 2; j ++) {
				// Page j * 2 + i sits at x i * 512 + 1, y 664 - j * 512, so page 2 is at (1, 152).
				int theId = j * 2 + i;
				Rect theRect = new Rect(i * 512 + 1, 664 - j * 512, 510, 360);
				itsHelpContents[theId] = Sprite.Create(theTexture, theRect, thePivot, thePPU, 0, theMeshType);
			}
		}
		itsContent.sprite = itsHelpContents[itsCurrentPage];
	}
	
	public void CloseHelp() {
		itsPanel.SetActive(false);
	}
}
