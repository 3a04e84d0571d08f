/*
 * Drives the game end to end. Each test seeds Random, loads the scene through GameScene.Load,
 * sends it text commands, and reads back the drawn screen and the console output, which the
 * constructor captures. Cells of the 16 by 16 field are numbered row by row, and the helpers turn
 * a cell number into its pixel, its screen text and the count it should show. A seed also gives
 * the bugs that round deals: Bugs and Open reseed Random alike, so the RandomOrder rebuilt here
 * matches the round's own deal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The engine's state is global, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test reads only what was written since
	/// its own constructor ran.
	/// </summary>
	private readonly StringWriter itsOutput = new StringWriter();
	private GameScene itsScene;

	public GameTests() {
		Console.SetOut(itsOutput);
		// Every test shares this one prefs file; the entry-point test deletes it first, so the
		// saved level it finds must come from its own run.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
	}

	// -- What the player can do, through the scene as example/ builds it.

	[Fact]
	public void OpeningFadesInAndDealsARound() {
		itsScene = GameScene.Load();
		// Before any engine time passes the fader still covers the screen; one second of Run ends
		// the fade-in.
		Assert.Contains("Fader: covering, alpha 1.00", itsScene.Screen());
		Engine.Run(1f);
		string theScreen = itsScene.Screen();
		Assert.Contains("Fader: off", theScreen);
		Assert.Contains("Buttons: StartButton off, QuitButton on, HelpButton on, AudioButton on, WinSizeButton on,", theScreen);
		Assert.Contains("Bugs 10  Tries 50  Result: none", theScreen);
		Assert.Contains("Audio: Start", itsOutput.ToString());
	}

	[Fact]
	public void HoverMarksTheAreaClippedAtTheEdgeAndTheCursorFollows() {
		Open(1);
		// Points at column 1, row 14, which is pixel (118, 532). The 7 by 7 area around that cell
		// spans columns -2 to 4 and rows 11 to 17, so after clipping only columns 0 to 4 of rows
		// 11 to 15 carry the '+' mark.
		itsScene.Command("move " + (90 + 28 * 1) + " " + (140 + 28 * 14));
		for (int i = 0; i < 256; i ++) {
			Assert.Equal(i % 16 <= 4 && 11 <= i / 16, CellAt(i)[0] == '+');
		}
		// The cursor change is the last line printed, so trailing output is trimmed before the
		// check.
		Assert.EndsWith("Cursor: CursorPointerM", itsOutput.ToString().TrimEnd());
		// A point below the field, so no cell is under it.
		itsScene.Command("move 300 700");
		Assert.DoesNotContain(Enumerable.Range(0, 256), i => CellAt(i)[0] == '+');
		Assert.EndsWith("Cursor: CursorArrowM", itsOutput.ToString().TrimEnd());
	}

	[Fact]
	public void OpeningACellShowsItsCountOrItsBug() {
		// Bugs reseeds before Open does, so its own shuffle does not shift the round's draw.
		List<int> theBugs = Bugs(2);
		Open(2);
		int theMiss = Enumerable.Range(0, 256).First(i => !theBugs.Contains(i));
		Click(theMiss);
		// Only the first digit of the expected count is compared, because the screen gives each
		// cell one character of content.
		Assert.Equal(Count(theBugs, theMiss).ToString()[0], CellAt(theMiss)[1]);
		Assert.Contains("Audio: Fail", itsOutput.ToString());
		// A miss costs one try; the bug hit below lowers the bugs and also costs a try, giving 9
		// and 48.
		Assert.Contains("Bugs 10  Tries 49", itsScene.Screen());
		Click(theBugs[0]);
		Assert.Equal('*', CellAt(theBugs[0])[1]);
		Assert.Contains("Audio: Hit", itsOutput.ToString());
		Assert.Contains("Bugs 09  Tries 48", itsScene.Screen());
	}

	// The clear comes with the last bug on the last try: bugs are counted before tries.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RoundEndsInAClearOnTheLastTryOrADeadEnd(bool isClear) {
		List<int> theBugs = Bugs(7);
		Open(7);
		List<int> theMisses = Enumerable.Range(0, 256).Where(i => !theBugs.Contains(i)).ToList();
		// A clear takes 40 misses and then the 10 bugs, so the last bug falls on try 50. A dead
		// end takes 50 misses and leaves all 10 bugs.
		foreach (int i in isClear ? theMisses.Take(40).Concat(theBugs) : theMisses.Take(50)) {
			Click(i);
		}
		Engine.Run(1f);
		string theScreen = itsScene.Screen();
		Assert.Contains(isClear ? "Bugs 00  Tries 00  Result: CLEAR" : "Bugs 10  Tries 00  Result: DEAD END", theScreen);
		Assert.Contains(isClear ? "Audio: Clear" : "Audio: Deadend", itsOutput.ToString());
		Assert.Contains("StartButton on", theScreen);
		// Found bugs show '*'; the bugs still hidden at a dead end show '@'.
		Assert.All(theBugs, b => Assert.Equal(isClear ? '*' : '@', CellAt(b)[1]));
		// Neither case clicked misses beyond index 49, so cell 60 is still closed, and it stays
		// '.' because the ended round ignores clicks.
		Click(theMisses[60]);
		Assert.Equal('.', CellAt(theMisses[60])[1]);
	}

	[Fact]
	public void StartDealsANewRound() {
		List<int> theBugs = Bugs(4);
		Open(4);
		// Ten hits clear the round in ten tries, which turns the start button on.
		theBugs.ForEach(Click);
		Engine.Run(1f);
		itsScene.Command("press StartButton");
		string theScreen = itsScene.Screen();
		Assert.Contains("Bugs 10  Tries 50  Result: none", theScreen);
		Assert.Contains("StartButton off", theScreen);
		Assert.All(Enumerable.Range(0, 256), i => Assert.Equal('.', CellAt(i)[1]));
		// Counts occurrences: one from the opening round and one from the restart.
		Assert.Equal(2, itsOutput.ToString().Split("Audio: Start").Length - 1);
	}

	[Fact]
	public void HelpOpensOnPageZeroTurnsPagesAndCloses() {
		Open(1);
		itsScene.Command("press HelpButton");
		Assert.Contains("Help: open, page 0", itsScene.Screen());
		// Counting down from page 0 makes every press change the page: PageButton4 shows page 3,
		// and PageButton1 brings it back to 0.
		for (int n = 4; 1 <= n; n --) {
			itsScene.Command("press PageButton" + n);
			Assert.Contains("Help: open, page " + (n - 1), itsScene.Screen());
		}
		itsScene.Command("press CloseButton");
		Assert.Contains("Help: closed", itsScene.Screen());
	}

	[Fact]
	public void AudioSliderSetsTheVolumeWhichIsSavedAndRestored() {
		Open(1);
		itsScene.Command("press AudioButton");
		itsScene.Command("slide 300");
		// Slider position 300 of 0 to 1000 gives (101^0.3 - 1) / 100, about 0.0299. Position 0
		// gives 0 and 1000 gives 1.
		float theVolume = (Mathf.Pow(101f, 0.3f) - 1f) / 100f;
		Assert.Equal(theVolume, AudioListener.volume, 4);
		Assert.Contains("Volume: 30 ", itsScene.Screen());
		Assert.Equal(300, PlayerPrefs.GetInt("AudioVolume", -1));
		// A keyboard step moves the slider with no button held.
		itsScene.itsVolumeSlider.value = 400f;
		// The volume and the saved level are checked only after half a second of engine time, not
		// at the moment of the change.
		Engine.Run(0.5f);
		theVolume = (Mathf.Pow(101f, 0.4f) - 1f) / 100f;
		Assert.Equal(theVolume, AudioListener.volume, 4);
		Assert.Equal(400, PlayerPrefs.GetInt("AudioVolume", -1));
		// Forcing the volume up shows that the reload restores it from prefs rather than keeping
		// it.
		AudioListener.volume = 1f;
		Open(1);
		Assert.Contains("Volume: 40 ", itsScene.Screen());
		Assert.Equal(theVolume, AudioListener.volume, 4);
	}

	// SettingManager keeps one window open at a time.
	[Fact]
	public void WindowSizeDialogOpensAloneAndCloses() {
		Open(1);
		itsScene.Command("press WinSizeButton");
		itsScene.Command("press AudioButton");
		Assert.Contains("Settings: window-size window open", itsScene.Screen());
		// One CloseButton press shuts the window-size dialog and leaves no window open.
		itsScene.Command("press CloseButton");
		Assert.Contains("Settings: closed", itsScene.Screen());
	}

	[Fact]
	public void QuitFadesOutAndEndsTheApplication() {
		Open(1);
		itsScene.Command("press QuitButton");
		// A second of engine time lets the fade-out finish before the quit.
		Engine.Run(1f);
		Assert.True(Application.isQuitCalled);
		Assert.Contains("Application.Quit", itsOutput.ToString());
		Assert.Contains("Fader: covering, alpha 1.00", itsScene.Screen());
		Assert.Contains("Bugs --  Tries --", itsScene.Screen());
	}

	// The start: a line it can't read is answered, numbers read alike in every culture, and the level is saved at the end.
	[Fact]
	public void StartReadsEachLineAndSavesTheLevelAtTheEndOfInput() {
		File.Delete(PlayerPrefs.path);
		CultureInfo theCulture = CultureInfo.CurrentCulture;
		// Under German rules "." is a group separator, so a culture-bound parse would read 0.5 as
		// 5 and put the clock far out of range.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// "click 5" lacks its second coordinate and "slide x" is no number: those two lines make
		// the two answers counted below.
		Console.SetIn(new StringReader("wait 1\npress AudioButton\nslide 420\nclick 5\nslide x\nwait 0.5\n"));
		try {
			// The finally block restores the culture even if the start throws.
			typeof(GameScene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		} finally {
			CultureInfo.CurrentCulture = theCulture;
		}
		Assert.Equal(2, itsOutput.ToString().Split("Not understood").Length - 1);
		Assert.InRange(Time.time, 2.5f, 2.6f);
		Assert.Contains("AudioVolume=420", File.ReadAllText(PlayerPrefs.path));
	}

	// -- The rules the game rests on.

	[Fact]
	public void RandomOrderIsAPermutationAndInvertItsInverse() {
		Random.InitState(3);
		RandomOrder theOrder = new RandomOrder(256);
		theOrder.ShuffleOrder();
		// Sorting the values gives 0 to 255 exactly, so no rank is lost or repeated.
		Assert.Equal(Enumerable.Range(0, 256), Enumerable.Range(0, 256).Select(p => theOrder[p]).OrderBy(r => r));
		// Invert(r) gives the position holding rank r.
		Assert.All(Enumerable.Range(0, 256), r => Assert.Equal(r, theOrder[theOrder.Invert(r)]));
		// Seed 3 must not leave the order as it was.
		Assert.NotEqual(Enumerable.Range(0, 256), Enumerable.Range(0, 256).Select(p => theOrder[p]));
	}

	[Fact]
	public void EveryCountIsTheBugsWithinThreeRowsAndColumnsItsOwnIncluded() {
		List<int> theBugs = Bugs(5);
		Open(5);
		// The count is private, so it is read by reflection.
		FieldInfo theCount = typeof(GameCellController).GetField("itsCount", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int i = 0; i < 256; i ++) {
			// Names give the column and then the row, each as two digits: cell 37 is Cell_05_02.
			Transform theCell = itsScene.itsField.Find("Cell_" + (i % 16).ToString("D2") + "_" + (i / 16).ToString("D2"));
			Assert.Equal(Count(theBugs, i), theCount.GetValue(theCell.GetComponent<GameCellController>()));
		}
	}

	// A second press within 0.5 s and 3 pixels on the same receiver gets 10 added.
	[Fact]
	public void DispatcherMarksDoublePressesAndReceiverDropsRightClicksUnlessEnabled() {
		Open(1);
		var theButtons = new List<int>();
		MouseClickReceiver theFirst = itsScene.itsField.Find("Cell_00_00").GetComponent<MouseClickReceiver>();
		theFirst.SetDelegate(theButtons.Add, null, null, null);
		itsScene.itsField.Find("Cell_01_00").GetComponent<MouseClickReceiver>().SetDelegate(theButtons.Add, null, null, null);
		// Gives 0, then 10 (2 and 1 pixels off, soon after), then 0 (5 pixels from the last
		// press), then 0 on the other cell. After 0.6 s the same spot gives 0 again.
		Press(90, 140, 0);
		Press(92, 141, 0);
		Press(97, 141, 0);
		Press(118, 140, 0);
		Engine.Run(0.6f);
		Press(118, 140, 0);
		// Dropped by the receiver, yet the next right press gives 11, button 1 plus 10: the
		// dispatcher still counted this one as the earlier press.
		Press(90, 140, 1);
		theFirst.isRightClickEnable = true;
		Press(90, 140, 1);
		Assert.Equal(new[] { 0, 10, 0, 0, 0, 11 }, theButtons);
	}

	[Fact]
	public void FaderRefusesAFadeFromTheWrongPhaseAndStillCallsBack() {
		Open(1);
		int theCalls = 0;
		GlobalFader.FadeIn(0.1f, () => theCalls ++);
		GlobalFader.FadeOut(0.5f, () => theCalls += 10);
		GlobalFader.FadeOut(0.5f, () => theCalls += 100);
		// 101 is 1 + 100: both refused fades called back at once, while the fade-out they accepted
		// has had no engine time to finish.
		Assert.Equal(101, theCalls);
		Assert.Contains("GlobalFader: FadeIn denied", itsOutput.ToString());
		Assert.Contains("GlobalFader: FadeOut denied", itsOutput.ToString());
	}

	[Fact]
	public void LoopAudioRestartedDuringItsFadeOutRampsUpFromItsLevel() {
		AudioSource theSource = null;
		LoopAudio theLoop = null;
		Engine.LoadScene(() => {
			theSource = new GameObject("Loop").AddComponent<AudioSource>();
			theSource.clip = new AudioClip { name = "Loop" };
			theLoop = theSource.gameObject.AddComponent<LoopAudio>();
		});
		Engine.Step();
		theLoop.PlayAudio(0.5f);
		Engine.Run(0.6f);
		theLoop.StopAudio(1f);
		Engine.Run(0.5f);
		float theLevel = theSource.volume;
		Assert.InRange(theLevel, 0.3f, 0.7f);
		theLoop.PlayAudio(1f);
		// The restart begins from the faded level instead of jumping to full.
		Assert.Equal(theLevel, theSource.volume);
		Engine.Step();
		Assert.True(theLevel < theSource.volume);
		Engine.Run(1f);
		Assert.Equal(1f, theSource.volume);
		// A single play line shows that the restart picks up the clip already playing instead of
		// starting it again.
		Assert.Single(itsOutput.ToString().Split('\n'), l => l.StartsWith("Audio: play Loop"));
	}

	[Fact]
	public void VolumePositionIsClampedToZeroToAThousand() {
		AudioVolumeManager theManager = null;
		PlayerPrefs.SetInt("TestVolume", 5000);
		Engine.LoadScene(() => {
			theManager = new GameObject("Volume").AddComponent<AudioVolumeManager>();
			// AddComponent does not wake behaviours while the scene is loading, so the key is set
			// before the manager reads prefs.
			theManager.itsPrefsKey = "TestVolume";
		});
		Assert.Equal(1000, theManager.RefVolumePosition());
		Assert.Equal(1f, AudioListener.volume);
		theManager.SetVolumePosition(-20);
		Assert.Equal(0, theManager.RefVolumePosition());
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void WhiteTextureTakesItsAlphaFromOneLessRed() {
		Texture2D theSource = new Texture2D(2, 1);
		theSource.SetPixel(0, 0, new Color(0.25f, 0.9f, 0.9f));
		theSource.SetPixel(1, 0, new Color(1f, 0f, 0f));
		Texture2D theWhite = AlphaTextureUtil.MakeWhiteTexture(theSource);
		// Alpha is 1 - red, so red 0.25 gives 0.75; green and blue are ignored and every pixel
		// turns white.
		Assert.Equal(new Color(1f, 1f, 1f, 0.75f), theWhite.GetPixel(0, 0));
		Assert.Equal(new Color(1f, 1f, 1f, 0f), theWhite.GetPixel(1, 0));
	}

	// -- Helpers.

	private void Open(int theSeed) {
		Random.InitState(theSeed);
		itsScene = GameScene.Load();
		// One second lets the opening fade-in finish, so input reaches the field.
		Engine.Run(1f);
	}

	// The bugs a round dealt after Random.InitState(theSeed) hides: ranks 0 to 9.
	private static List<int> Bugs(int theSeed) {
		Random.InitState(theSeed);
		RandomOrder theOrder = new RandomOrder(256);
		theOrder.ShuffleOrder();
		// The bugs are the positions that hold ranks 0 to 9.
		return Enumerable.Range(0, 10).Select(theOrder.Invert).ToList();
	}

	private static int Count(List<int> theBugs, int theCell) {
		// Counts the bugs within 3 columns and 3 rows, a 7 by 7 block that takes in the cell
		// itself.
		return theBugs.Count(b => Math.Abs(b % 16 - theCell % 16) <= 3 && Math.Abs(b / 16 - theCell / 16) <= 3);
	}

	private void Click(int theCell) {
		// Cell 37 is column 5, row 2, which is pixel (230, 196).
		itsScene.Command("click " + (90 + 28 * (theCell % 16)) + " " + (140 + 28 * (theCell / 16)));
	}

	private static void Press(float x, float y, int theButton) {
		Input.mousePosition = new Vector3(x, y, 0f);
		// Held for one step and released for the next, so each call is one full press.
		Input.SetMouseButton(theButton, true);
		Engine.Step();
		Input.SetMouseButton(theButton, false);
		Engine.Step();
	}

	// The mark and the content of a cell as the screen shows them.
	private string CellAt(int theCell) {
		// Each row line starts with its row number in hex, padded to two characters (row 11 is "
		// B"); two characters per column follow from index 3.
		string theRow = itsScene.Screen().Split('\n').First(l => l.StartsWith((theCell / 16).ToString("X").PadLeft(2) + " "));
		return theRow.Substring(3 + 2 * (theCell % 16), 2);
	}
}
