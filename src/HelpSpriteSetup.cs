/*
 * Dresses the help panel once on wake with dialog sprites: the plane behind it, the frame, the
 * page lines, four page buttons, the close button and four tab labels, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSpriteSetup : MonoBehaviour {
	private void Awake() {
		// All sprites are read here, so DialogSpriteProvider must have woken first or the single
		// sprites and labels come back null.
		Sprite[] theBtn = DialogSpriteProvider.GetButtons();
		Sprite[] theLabel = DialogSpriteProvider.GetTabLabel();
		Sprite[] theFrame = DialogSpriteProvider.GetFrame();
		Sprite theLine = DialogSpriteProvider.GetTabLine();
		Transform theHelp = transform.Find("HelpPanel");
		Transform theWindow = theHelp.Find("HelpWindow");
		theHelp.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();
		theWindow.GetComponent<Image>().sprite = theFrame[1];
		theWindow.Find("PageLineL").GetComponent<Image>().sprite = theLine;
		theWindow.Find("PageLineR").GetComponent<Image>().sprite = theLine;
		// Page buttons get 4, the start of the bordered button sprites, and the close button gets
		// 0, the first plain one.
		UiSpriteUtil.SetupButtonS(theWindow.Find("PageButton1"), theBtn, 4);
		UiSpriteUtil.SetupButtonS(theWindow.Find("PageButton2"), theBtn, 4);
		UiSpriteUtil.SetupButtonS(theWindow.Find("PageButton3"), theBtn, 4);
		UiSpriteUtil.SetupButtonS(theWindow.Find("PageButton4"), theBtn, 4);
		UiSpriteUtil.SetupButtonS(theWindow.Find("CloseButton"), theBtn, 0);
		theWindow.Find("PageLabel1").GetComponent<Image>().sprite = theLabel[0];
		theWindow.Find("PageLabel2").GetComponent<Image>().sprite = theLabel[1];
		theWindow.Find("PageLabel3").GetComponent<Image>().sprite = theLabel[2];
		theWindow.Find("PageLabel4").GetComponent<Image>().sprite = theLabel[3];
		Destroy(this);
	}
}
