/*
 * Builds a whole game scene in code inside Engine.LoadScene, wiring each controller's fields to
 * the objects it drives, and then serves as the game's text front end. Command turns a typed line
 * into mouse state, button clicks or slider moves, and then advances frames. Screen reads the
 * objects' state back into a text picture of counters, buttons, windows and the 16×16 board. Every
 * button made through MakeButton lands in itsButtons, which press searches by name and Screen
 * walks for the top buttons. Screen recognises what is shown by finding sprites in
 * GameSpriteProvider's arrays, so it depends on their order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds what the game's scene holds, in wake order, takes typed input
/// and prints the screen as text. Art is blank placeholder textures, clips are named placeholders.
/// </summary>
public class GameScene {
	// Screen of 600×800 pixels, 100 pixels a world unit; cell (x, y) is centred at (90 + 28x, 140 + 28y).
	private const int itsScreenWidth = 600;
	private const int itsScreenHeight = 800;

	/// <summary>
	/// Every button MakeButton makes, in creation order. CloseButton is in it three times, so press
	/// picks the first one that is active and interactable when more than one is open.
	/// </summary>
	private readonly List<Button> itsButtons = new List<Button>();
	/// <summary>
	/// Cell looks up board cells by child name under this transform; a name it does not find prints
	/// as a closed cell.
	/// </summary>
	public Transform itsField;
	private NumberDisplay itsBugDisplay;
	private NumberDisplay itsTryDisplay;
	private Image itsResultImage;
	private Text itsVersionText;
	private GameObject itsHelpPanel;
	private Image itsHelpContent;
	private GameObject itsAudioWindow;
	private GameObject itsWinSizeWindow;
	public Slider itsVolumeSlider;
	private Text itsVolumeText;
	private Image itsFaderImage;

	/// <summary>
	/// Build runs inside LoadScene, which then wakes the scene's active behaviours. No frame has
	/// run yet, so Start and Update first run on the first Command that steps.
	/// </summary>
	public static GameScene Load() {
		GameScene theScene = new GameScene();
		Engine.LoadScene(theScene.Build);
		return theScene;
	}

	/// <summary>
	/// Every field set right after AddComponent is in place before any Awake, because LoadScene
	/// wakes only after Build returns. The help panel and the settings panel and windows are
	/// switched off here, so their objects are inactive at that wake.
	/// </summary>
	private void Build() {
		// The sprite providers wake first: every setup script reads their sprites in its Awake.
		Make("GameSpriteProvider", null).AddComponent<GameSpriteProvider>().itsBaseTexture = Blank("GameAtlas", 512, 512);
		Make("DialogSpriteProvider", null).AddComponent<DialogSpriteProvider>().itsBaseTexture = Blank("DialogAtlas", 512, 256);

		Camera theCamera = Make("Main Camera", null).AddComponent<Camera>();
		theCamera.orthographicSize = 4f;
		theCamera.pixelWidth = itsScreenWidth;
		theCamera.pixelHeight = itsScreenHeight;
		Camera.main = theCamera;

		GameObject theMaster = Make("GameMaster", null);
		GameMasterController theMasterController = theMaster.AddComponent<GameMasterController>();
		MouseCursorManager theCursor = theMaster.AddComponent<MouseCursorManager>();
		// Index i of the two texture arrays and of the hotspots belongs to one cursor shape; a
		// hotspot of (16, 16) is the centre of its 32×32 texture.
		theCursor.itsCursorM = new[] { Blank("CursorArrowM", 32, 32), Blank("CursorPointerM", 32, 32), Blank("CursorMoveM", 32, 32) };
		theCursor.itsCursorW = new[] { Blank("CursorArrowW", 32, 32), Blank("CursorPointerW", 32, 32), Blank("CursorMoveW", 32, 32) };
		theCursor.itsHotspot = new[] { new Vector2(0f, 0f), new Vector2(10f, 0f), new Vector2(16f, 16f) };
		theMaster.AddComponent<MouseClickDispatcher>().itsMouseCursorManager = theCursor;
		theMaster.AddComponent<AudioSource>();
		AudioClipPlayer thePlayer = theMaster.AddComponent<AudioClipPlayer>();
		thePlayer.itsStartClip = Clip("Start");
		thePlayer.itsStartVolume = 0.6f;
		thePlayer.itsHitClip = Clip("Hit");
		thePlayer.itsHitVolume = 0.8f;
		thePlayer.itsFailClip = Clip("Fail");
		thePlayer.itsFailVolume = 0.5f;
		thePlayer.itsClearClip = Clip("Clear");
		thePlayer.itsClearVolume = 0.8f;
		thePlayer.itsDeadendClip = Clip("Deadend");
		thePlayer.itsDeadendVolume = 0.8f;

		// The board: a frame behind 16×16 cells cloned from the base cell at (0, 0).
		GameObject theFrame = Make("GameFrame", null);
		theFrame.transform.localPosition = new Vector3(0f, -0.5f, 0f);
		theFrame.AddComponent<SpriteRenderer>();
		theFrame.AddComponent<GameFieldSetup>();
		GameObject theField = Make("GameField", null);
		// Worked, with the camera at the origin: a half-height of 4 units over 800 pixels gives
		// 100 pixels a unit. So x -2.1 puts column 0 at 300 - 210 = 90 pixels, and y -2.6 puts row
		// 0 at 400 - 260 = 140.
		theField.transform.localPosition = new Vector3(-2.1f, -2.6f, 0f);
		itsField = theField.transform;
		GameFieldController theFieldController = theField.AddComponent<GameFieldController>();
		GameObject theCell = Make("Cell", itsField);
		theCell.transform.localPosition = new Vector3(0f, 0f, -0.2f);
		// The body starts hidden, and Cell prints a hidden body as '.', so an untouched cell shows
		// closed.
		theCell.AddComponent<SpriteRenderer>().enabled = false;
		// 0.24 units is 24 pixels against a 28-pixel pitch, leaving a 4-pixel gap between cells
		// where a click hits no cell.
		theCell.AddComponent<BoxCollider2D>().size = new Vector2(0.24f, 0.24f);
		theCell.AddComponent<MouseClickReceiver>().isEnterMessageEnable = true;
		theCell.AddComponent<GameCellController>();
		Make("CellMark", theCell.transform).AddComponent<SpriteRenderer>().enabled = false;
		theFieldController.itsBaseCell = theCell;

		Transform theTop = Make("UiTop", null).transform;
		theTop.gameObject.AddComponent<UiSpriteSetup>();
		// version.txt is read from the program's own folder while the scene is built; if it is
		// missing, File.ReadAllText throws and Load fails with it.
		theTop.gameObject.AddComponent<TitleAction>().itsVersionText = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "version.txt")));
		itsBugDisplay = Display("BugRemainDisplay", theTop);
		itsTryDisplay = Display("TryRemainDisplay", theTop);
		MakeImage("BugRemainLabel", theTop);
		MakeImage("TryRemainLabel", theTop);
		MakeImage("GameTitle", theTop);
		itsVersionText = Make("VersionDisplay", theTop).AddComponent<Text>();
		theMasterController.itsStartButton = TopButton("StartButton", theTop, theMasterController.CommandStart);
		theMasterController.itsQuitButton = TopButton("QuitButton", theTop, theMasterController.CommangQuit);
		// Made at the root, apart from the top UI; while its Image is disabled, Screen reports the
		// result as none.
		itsResultImage = MakeImage("ResultDisplay", null);
		itsResultImage.enabled = false;
		theFieldController.itsGameResultDisplay = itsResultImage.gameObject.AddComponent<ResultDisplay>();
		theFieldController.itsBugRemainDisplay = itsBugDisplay;
		theFieldController.itsTryRemainDisplay = itsTryDisplay;
		theMasterController.itsGameField = theFieldController;

		// The help window: four pages cut from one alpha texture when it first opens.
		GameObject theHelp = Make("Help", null);
		theHelp.AddComponent<HelpSpriteSetup>();
		HelpManager theHelpManager = theHelp.AddComponent<HelpManager>();
		UiTabButton theTabs = theHelp.AddComponent<UiTabButton>();
		itsHelpPanel = MakeImage("HelpPanel", theHelp.transform).gameObject;
		Transform theHelpWindow = MakeImage("HelpWindow", itsHelpPanel.transform).transform;
		MakeImage("PageLineL", theHelpWindow);
		MakeImage("PageLineR", theHelpWindow);
		theTabs.itsTabButton = new Button[4];
		for (int i = 0; i < 4; i ++) {
			// PageButton1 to PageButton4 fill slots 0 to 3. UiTabButton's Awake attaches their
			// listeners, so the array must be full before the wake that follows Build.
			theTabs.itsTabButton[i] = MakeButton("PageButton" + (i + 1), theHelpWindow, true);
			MakeImage("PageLabel" + (i + 1), theHelpWindow);
		}
		MakeButton("CloseButton", theHelpWindow, true).onClick.AddListener(theHelpManager.CloseHelp);
		itsHelpContent = MakeImage("HelpContent", theHelpWindow);
		theHelpManager.itsPanel = itsHelpPanel;
		theHelpManager.itsContent = itsHelpContent;
		// Screen's page formula divides sprite rects by 512, so it expects pages cut from this
		// texture in 512-pixel steps.
		theHelpManager.itsAlphaTexture = Blank("HelpAlpha", 1024, 1024);
		// Only the panel goes off; the Help object stays active, so HelpSpriteSetup, HelpManager
		// and UiTabButton still wake at load.
		itsHelpPanel.SetActive(false);
		theMasterController.itsHelpButton = TopButton("HelpButton", theTop, theHelpManager.OpenHelp);

		// The settings: one panel holding the audio and window-size windows.
		GameObject theSetting = Make("Setting", null);
		theSetting.AddComponent<SettingSpriteSetup>();
		SettingManager theSettingManager = theSetting.AddComponent<SettingManager>();
		GameObject theSettingPanel = MakeImage("SettingPanel", theSetting.transform).gameObject;
		itsAudioWindow = MakeImage("AudioWindow", theSettingPanel.transform).gameObject;
		MakeImage("AudioLabel", itsAudioWindow.transform);
		itsVolumeSlider = Make("AudioVolumeSlider", itsAudioWindow.transform).AddComponent<Slider>();
		// The slider runs up to 1000, so slide takes values on that scale; the default position of
		// 800 set below is a point on it.
		itsVolumeSlider.maxValue = 1000f;
		MakeImage("Background", itsVolumeSlider.transform);
		MakeImage("Fill", Make("Fill Area", itsVolumeSlider.transform).transform);
		MakeImage("Handle", Make("Handle Slide Area", itsVolumeSlider.transform).transform);
		itsVolumeText = Make("AudioVolumeValue", itsAudioWindow.transform).AddComponent<Text>();
		MakeButton("CloseButton", itsAudioWindow.transform, true).onClick.AddListener(theSettingManager.CloseAudio);
		itsWinSizeWindow = MakeImage("WinSizeWindow", theSettingPanel.transform).gameObject;
		MakeImage("WinSizeLabel", itsWinSizeWindow.transform);
		MakeButton("CloseButton", itsWinSizeWindow.transform, true).onClick.AddListener(theSettingManager.CloseWinSize);
		for (int i = 1; i <= 3; i ++) {
			Toggle theToggle = Make("SizeToggle" + i, itsWinSizeWindow.transform).AddComponent<Toggle>();
			theToggle.targetGraphic = MakeImage("Background", theToggle.transform);
			theToggle.graphic = MakeImage("Checkmark", theToggle.targetGraphic.transform);
		}
		theSettingManager.itsPanel = theSettingPanel;
		theSettingManager.itsAudioWindow = itsAudioWindow;
		theSettingManager.itsWinSizeWindow = itsWinSizeWindow;
		itsAudioWindow.SetActive(false);
		itsWinSizeWindow.SetActive(false);
		// The panel goes off after both windows, and the Setting object itself stays active, so
		// its behaviours wake.
		theSettingPanel.SetActive(false);
		theMasterController.itsAudioButton = TopButton("AudioButton", theTop, theSettingManager.OpenAudio);
		theMasterController.itsWinSizeButton = TopButton("WinSizeButton", theTop, theSettingManager.OpenWinSize);

		// The audio volume: its level is kept in the preferences under AudioVolume.
		GameObject theVolume = Make("AudioVolume", null);
		AudioVolumeManager theVolumeManager = theVolume.AddComponent<AudioVolumeManager>();
		theVolumeManager.itsPrefsKey = "AudioVolume";
		theVolumeManager.itsDefaultPosition = 800;
		AudioSource theTestSource = theVolume.AddComponent<AudioSource>();
		theTestSource.clip = Clip("AudioTest");
		theTestSource.volume = 0.5f;
		theVolume.AddComponent<LoopAudio>();
		AudioVolumeSettingSd theVolumeSetting = theVolume.AddComponent<AudioVolumeSettingSd>();
		theVolumeSetting.itsAudioVolumeSlider = itsVolumeSlider;
		theVolumeSetting.itsAudioVolumeDisplay = itsVolumeText;
		theVolumeSetting.isSelfAvail = true;
		itsVolumeSlider.onValueChanged.AddListener(theVolumeSetting.ChangeAudioVolume);

		MakeImage("BackPlane", null).gameObject.AddComponent<PlaneSpriteSetup>();
		itsFaderImage = MakeImage("Fader", null);
		// The stub Color's alpha defaults to 1, so the fader starts fully opaque black, and Screen
		// prints it as covering with alpha 1.00 while its Image is enabled.
		itsFaderImage.color = new Color(0f, 0f, 0f);
		itsFaderImage.gameObject.AddComponent<GlobalFader>().itsDelayTime = 0.2f;
	}

	/// <summary>
	/// A null parent leaves the object at the root of the scene.
	/// </summary>
	private static GameObject Make(string theName, Transform theParent) {
		GameObject theObject = new GameObject(theName);
		theObject.transform.parent = theParent;
		return theObject;
	}

	private static Image MakeImage(string theName, Transform theParent) {
		return Make(theName, theParent).AddComponent<Image>();
	}

	private Button MakeButton(string theName, Transform theParent, bool isInteractable) {
		Image theImage = MakeImage(theName, theParent);
		Button theButton = theImage.gameObject.AddComponent<Button>();
		theButton.interactable = isInteractable;
		// Only buttons made here can be pressed by name or listed by Screen.
		itsButtons.Add(theButton);
		return theButton;
	}

	// The five top buttons start off; the opening and the round's end turn them on.
	private UiButtonSwitcher TopButton(string theName, Transform theParent, UnityEngine.Events.UnityAction theClick) {
		Button theButton = MakeButton(theName, theParent, false);
		theButton.onClick.AddListener(theClick);
		// The switcher sits on the button's own object, so its GetComponent<Button> finds this
		// button. Screen lists exactly the buttons carrying one: the five made here, Start, Quit,
		// Help, Audio and WinSize, in that order.
		return theButton.gameObject.AddComponent<UiButtonSwitcher>();
	}

	private static NumberDisplay Display(string theName, Transform theParent) {
		NumberDisplay theDisplay = Make(theName, theParent).AddComponent<NumberDisplay>();
		// Tens first, then ones, as NumberDisplay fills places from the end. For 123, the ones
		// image gets 3 and the tens image 2, and the 1 is dropped, so values above 99 show only
		// their last two digits.
		theDisplay.itsDigitImage = new[] { MakeImage("Digit10", theDisplay.transform), MakeImage("Digit1", theDisplay.transform) };
		return theDisplay;
	}

	private static Texture2D Blank(string theName, int theWidth, int theHeight) {
		// A sprite rect outside these sizes makes the stub's Sprite.Create throw, so these sizes
		// bound the rects the providers cut.
		return new Texture2D(theWidth, theHeight) { name = theName };
	}

	private static AudioClip Clip(string theName) {
		return new AudioClip { name = theName };
	}

	// -- Input: the commands a person types.

	/// <summary>
	/// move X Y, click X Y, press NAME, slide V, wait S. Each but wait then runs half a second of frames.
	/// </summary>
	public void Command(string theLine) {
		// Words past the ones a command needs are ignored. A missing word throws
		// IndexOutOfRangeException and a bad number FormatException; the loop in Program catches
		// and answers both.
		string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (theWords.Length == 0) {
			return;
		}
		switch (theWords[0]) {
		case "move":
		case "click":
			// move only sets the position; the half second run at the end lets the scripts see it.
			Input.mousePosition = new Vector3(float.Parse(theWords[1], CultureInfo.InvariantCulture), float.Parse(theWords[2], CultureInfo.InvariantCulture), 0f);
			if (theWords[0] == "click") {
				// The button is held for exactly one Step: Input.NextFrame at its start turns the
				// fresh press into GetMouseButtonDown for that frame. The release is seen in the
				// first frame of the run below.
				Input.SetMouseButton(0, true);
				Engine.Step();
				Input.SetMouseButton(0, false);
			}
			break;
		case "press":
			// The UI event system's part: a click reaches an active, interactable button only.
			Button theButton = itsButtons.Find(b => b.gameObject.name == theWords[1] && b.gameObject.activeInHierarchy && b.interactable);
			if (theButton == null) {
				Console.WriteLine("No active, interactable button " + theWords[1]);
			} else {
				// The listeners run directly, with no mouse position or frame, so the pointer
				// stays where it was.
				theButton.onClick.Invoke();
			}
			break;
		case "slide":
			// A drag: the button is held on the slider, above the board, while the value moves.
			if (itsVolumeSlider.gameObject.activeInHierarchy && itsVolumeSlider.interactable) {
				float theValue = float.Parse(theWords[1], CultureInfo.InvariantCulture);
				// (300, 700) is mid-screen and above the board, whose top row is centred at 140 +
				// 28 × 15 = 560 pixels, so holding the button there presses no cell.
				Input.mousePosition = new Vector3(300f, 700f, 0f);
				Input.SetMouseButton(0, true);
				// The value is set while the button is held, then one frame runs before release,
				// like a drag that ends on that value.
				itsVolumeSlider.value = theValue;
				Engine.Step();
				Input.SetMouseButton(0, false);
			} else {
				Console.WriteLine("The volume slider is not open");
			}
			break;
		case "wait":
			// wait runs only the given seconds, without the extra half second, and Run stops early
			// once Application.Quit has been called.
			Engine.Run(float.Parse(theWords[1], CultureInfo.InvariantCulture));
			return;
		default:
			Console.WriteLine("Commands: move X Y, click X Y, press NAME, slide V, wait S");
			return;
		}
		// At the 1/60 s frame time this is about 30 frames; it too stops at Quit.
		Engine.Run(0.5f);
	}

	// -- Output: the screen as text.

	public string Screen() {
		StringBuilder theText = new StringBuilder();
		theText.AppendFormat("== {0:F2} s ==\n", Time.time);
		theText.AppendLine("Fader: " + (itsFaderImage.enabled ? "covering, alpha " + itsFaderImage.color.a.ToString("F2") : "off"));
		theText.AppendLine("Version: " + itsVersionText.text.Trim());
		string theResult = "none";
		if (itsResultImage.enabled) {
			// Sprite 0 of the result sprites means a clear; any other sprite on an enabled result
			// image prints DEAD END.
			theResult = (itsResultImage.sprite == GameSpriteProvider.GetResult()[0]) ? "CLEAR" : "DEAD END";
		}
		theText.AppendLine("Bugs " + Digits(itsBugDisplay) + "  Tries " + Digits(itsTryDisplay) + "  Result: " + theResult);
		theText.Append("Buttons:");
		foreach (Button theButton in itsButtons) {
			if (theButton.GetComponent<UiButtonSwitcher>() != null) {
				theText.Append(" " + theButton.gameObject.name + (theButton.interactable ? " on," : " off,"));
			}
		}
		theText.AppendLine();
		string theHelp = "closed";
		if (itsHelpPanel.activeSelf) {
			Rect theRect = itsHelpContent.sprite.rect;
			// Integer division throughout: a rect at x 512, y 664 gives 1 + 0 = 1, and one at x 0,
			// y 152 gives 0 + 1 × 2 = 2.
			theHelp = "open, page " + ((int)theRect.x / 512 + (664 - (int)theRect.y) / 512 * 2);
		}
		theText.AppendLine("Help: " + theHelp);
		// The audio window is checked first, so it is named when both windows are active.
		theText.AppendLine("Settings: " + (itsAudioWindow.activeInHierarchy ? "audio window open" : itsWinSizeWindow.activeInHierarchy ? "window-size window open" : "closed"));
		theText.AppendLine("Volume: " + itsVolumeText.text + " (AudioListener.volume " + AudioListener.volume.ToString("F3") + ")");
		theText.AppendLine("   0 1 2 3 4 5 6 7 8 9 A B C D E F   . closed, 0-9 count, * bug found, @ bug revealed, + marked");
		// Rows run from F down to 0, so row 0 is at the bottom, as on screen, where y grows
		// upward.
		for (int y = 15; 0 <= y; y --) {
			theText.Append(y.ToString("X").PadLeft(2) + " ");
			for (int x = 0; x < 16; x ++) {
				theText.Append(Cell(x, y));
			}
			theText.AppendLine();
		}
		return theText.ToString();
	}

	private string Cell(int x, int y) {
		Transform theCell = itsField.Find("Cell_" + x.ToString("D2") + "_" + y.ToString("D2"));
		if (theCell == null) {
			return " .";
		}
		SpriteRenderer theBody = theCell.GetComponent<SpriteRenderer>();
		bool isMarked = theCell.Find("CellMark").GetComponent<SpriteRenderer>().enabled;
		// Cell-body sprite i prints as the i-th character here, so 10 prints as T, 11 as @ and 12
		// as *. An enabled body must carry one of those sprites, since an index of -1 makes the
		// string indexer throw.
		char theShow = theBody.enabled ? "0123456789T@*"[Array.IndexOf(GameSpriteProvider.GetCellBody(), theBody.sprite)] : '.';
		return (isMarked ? "+" : " ") + theShow;
	}

	private static string Digits(NumberDisplay theDisplay) {
		string theDigits = "";
		foreach (Image theImage in theDisplay.itsDigitImage) {
			int theGlyph = Array.IndexOf(GameSpriteProvider.GetUiDigits(), theImage.sprite);
			// Glyph 10, the cleared state set by NumberDisplay.ResetValue, prints as '-', so a
			// reset display reads "--". A sprite not found, or past index 10, prints as a space.
			theDigits += (0 <= theGlyph && theGlyph < 11) ? "0123456789-"[theGlyph] : ' ';
		}
		return theDigits;
	}
}
