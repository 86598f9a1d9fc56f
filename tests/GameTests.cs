/*
 * Drives the game as a user would, through Program.Start and Program.Run lines such as "tap
 * BtnPlay" or "wait 2.4", and through Player.Frame directly where a test must check something
 * after every frame. The game keeps its state in static fields and in Player.objects, so the tests
 * run one at a time and each begins with Launch, which resets them and points the save file at a
 * fresh temporary folder. The helpers build on one another: Launch, then Menu to get past the
 * logos, Play to reach the Game level, and Round to confirm the ready panel. Results are read from
 * GameManager, GameObject.Find and the captured console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The game played through the example's levels as a user plays them.</summary>
public class GameTests {

	/// <summary>
	/// Errors are silenced and the object list cleared; kTime is put back because two tests raise
	/// it to 1000, and a null folder means a new empty one, so no save file carries over.
	/// </summary>
	static string Launch (string folder = null) {
		Console.SetError (TextWriter.Null);
		Player.objects.Clear ();
		GameManager.current_scene = null;
		GameManager.soundEnabled = true;
		GameManager.kTime = 1;
		folder = folder ?? Directory.CreateTempSubdirectory ().FullName;
		Program.Start (folder);
		return folder;
	}

	static string Menu (string folder = null) {
		folder = Launch (folder);
		// Seven seconds is more than the about 6 s that the first test measures from launch until
		// the menu.
		Run ("wait 7");
		return folder;
	}

	static void Play () {
		// A wait of 0.6 s covers the loading bar: after 0.2 s the scene is still Menu, and by 0.6
		// s it is Game.
		Run ("tap BtnPlay", "wait 0.6");
	}

	static void Round () {
		Menu ();
		Play ();
		Run ("tap BtnReadyOk");
	}

	/// <summary>
	/// Each line follows Program.Run's format; taps and keys advance one frame after acting.
	/// </summary>
	static void Run (params string[] lines) {
		foreach (var line in lines)
			Program.Run (line);
	}

	static bool Shown (string name) {
		// Unity's GameObject.Find returns only active objects, so a hidden panel counts as not
		// shown.
		return GameObject.Find (name) != null;
	}

	/// <summary>
	/// The condition is checked before each frame, so no frame runs if it already holds; t grows by
	/// 0.02 a frame, so a limit of 0.5 s allows about 25 frames.
	/// </summary>
	static void Until (Func<bool> done, float seconds) {
		for (float t = 0; !done (); t += Program.frame) {
			Assert.True (t < seconds, "not within " + seconds + " s");
			Player.Frame (Program.frame);
		}
	}

	static string Output (Action action) {
		var was = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			// The console is restored in finally, so a failing assertion inside the action can't
			// leave the output captured for later tests.
			Console.SetOut (was);
		}
		return output.ToString ();
	}

	/// <summary>
	/// Platform 2 saves under Application.dataPath, which the last test shows as the folder plus
	/// "/gamedata.unity".
	/// </summary>
	static void Save (string folder, int record, bool sound) {
		Application.dataPath = folder;
		GameManager.current_platform = 2;
		GameManager.record = record;
		GameManager.soundEnabled = sound;
		SaveLoad.BinarySave ();
	}

	static Zombie Spawned (int form) {
		// Spawned zombies are copies of the Zombie templates, named with the "(Clone)" suffix that
		// instantiated copies get.
		return GameObject.Find ("Zombie" + form + "(Clone)").GetComponent<Zombie> ();
	}

	[Fact]
	public void LaunchShowsTheLogosThenTheMenuWithTheSavedRecord () {
		var folder = Directory.CreateTempSubdirectory ().FullName;
		Save (folder, 77, false);
		// The record is zeroed in memory after saving, so the 77 shown in the menu can only come
		// from the file.
		GameManager.record = 0;
		Launch (folder);
		var logos = new List<string> ();
		var shown = new List<float> ();
		// Starting at minus one frame makes the first check read 0 s, before any frame has run.
		float seconds = -Program.frame;
		Until (() => {
			seconds += Program.frame;
			var logo = GameObject.Find ("Logo")?.renderer.material.mainTexture;
			if (logo != null && !logos.Contains (logo.name)) {
				logos.Add (logo.name);
				shown.Add (seconds);
			}
			return GameManager.current_scene == "Menu";
		}, 8);
		Assert.Equal (new[] { "Logo1", "Logo2" }, logos);
		// The second logo appears at about 3 s and the menu at about 6 s.
		Assert.InRange (shown [1], 2.9f, 3.1f);
		Assert.InRange (seconds, 5.9f, 6.1f);
		Assert.False (GameManager.soundEnabled);
		Assert.Equal ("77", GameObject.Find ("Score").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void MenuPanelsOpenAndCloseAndExitQuits () {
		Menu ();
		Run ("tap BtnGuide");
		Assert.True (Shown ("GuidePanel"));
		Run ("tap BtnGuideOk");
		Assert.False (Shown ("GuidePanel"));
		Run ("tap BtnCredits");
		Assert.True (Shown ("CreditsPanel"));
		Run ("tap BtnCreditsOk");
		Assert.False (Shown ("CreditsPanel"));
		Run ("key Escape");
		Assert.True (Shown ("ExitPanel"));
		Run ("tap BtnExitNo");
		Assert.False (Shown ("ExitPanel"));
		Assert.False (Player.quit);
		Run ("key Escape", "tap BtnExitOk");
		Assert.True (Player.quit);
	}

	[Fact]
	public void MenuSoundToggleIsSavedAtOnce () {
		var folder = Menu ();
		Run ("tap BtnSound");
		Assert.False (GameManager.soundEnabled);
		// Launch sets soundEnabled back to true, so false after the relaunch must come from the
		// file written by the tap.
		Launch (folder);
		Run ("wait 0.1");
		Assert.False (GameManager.soundEnabled);
	}

	[Fact]
	public void PlayRunsTheLoadingBarThenOpensTheGame () {
		Menu ();
		Run ("tap BtnPlay", "wait 0.2");
		Assert.True (Shown ("LoadingPanel"));
		Assert.True (GameObject.Find ("Red").transform.position.x > -340);
		Assert.Equal ("Menu", GameManager.current_scene);
		Run ("wait 0.4");
		Assert.Equal ("Game", GameManager.current_scene);
	}

	[Fact]
	public void ReadyPanelStartsTheRoundOrGoesBack () {
		Menu ();
		Play ();
		// Play leaves the round paused behind the ready panel, which the Game builder switches on.
		Assert.True (GameManager.isPause);
		Assert.True (Shown ("ReadyPanel"));
		Run ("tap BtnReadyNo", "wait 0.6");
		Assert.Equal ("Menu", GameManager.current_scene);
		Play ();
		Run ("tap BtnReadyOk");
		Assert.False (GameManager.isPause);
		Assert.False (Shown ("ReadyPanel"));
	}

	[Fact]
	public void PauseResumesResetsAndExitsWithASave () {
		Round ();
		Run ("tap BtnPause");
		Assert.True (GameManager.isPause);
		Run ("tap BtnPauseResume");
		Assert.False (GameManager.isPause);
		Assert.False (Shown ("PausePanel"));
		Run ("key Escape");
		Assert.True (Shown ("PausePanel"));
		// A score of 9 is planted so the reset can be seen to clear it.
		GameManager.scores = 9;
		Run ("tap BtnPauseReset", "wait 0.1");
		Assert.True (Shown ("ReadyPanel"));
		Assert.Equal (0, GameManager.scores);
		Run ("tap BtnReadyOk", "tap BtnPause");
		// The record is set before exiting and zeroed afterwards, so the reload can only find 9 if
		// the exit saved it.
		GameManager.record = 9;
		Run ("tap BtnPauseExit", "wait 0.6");
		Assert.Equal ("Menu", GameManager.current_scene);
		GameManager.record = 0;
		SaveLoad.BinaryLoad ();
		Assert.Equal (9, GameManager.record);
	}

	[Fact]
	public void WavesSpawnZombiesOfTheirFormsAndMoveOn () {
		Round ();
		Run ("wait 2.4");
		var zombie = Spawned (1);
		Assert.Equal ("Incubator", zombie.transform.parent.name);
		Assert.Same (zombie.transform, zombie.body.transform.parent);
		// Form 1's values in FormManager: speed 4 to 6, rating 10, vitality 1.
		Assert.InRange (zombie.speed, 4, 6);
		Assert.Equal (10, zombie.rate);
		Assert.Equal (1, zombie.vitality);
		// A count of 21 moves to the next wave, as the next test shows with the static call alone.
		GameManager.count_zombie = 21;
		Run ("wait 2.4");
		Assert.Equal (1, GameManager.current_wave);
	}

	[Fact]
	public void WaveMovesOnAtThe21stKillAndTheLastWaveTakesEveryColumn () {
		GameManager.current_wave = 0;
		GameManager.count_zombie = 20;
		WaveManager.getZombieID ();
		// Twenty kills keep wave 0; the 21st moves to wave 1 and resets the count to 0.
		Assert.Equal (0, GameManager.current_wave);
		GameManager.count_zombie = 21;
		WaveManager.getZombieID ();
		Assert.Equal (1, GameManager.current_wave);
		Assert.Equal (0, GameManager.count_zombie);
		GameManager.current_wave = 20;
		// At wave 20, form 8 has to appear among 300 draws.
		Assert.Contains ("Zombie8", Enumerable.Range (0, 300).Select (i => WaveManager.getZombieID ()));
	}

	[Fact]
	public void ZombiesWalkAndFallWhenTappedAddingToTheScore () {
		Round ();
		Run ("wait 2.4");
		var zombie = Spawned (1);
		var start = zombie.body.transform.position;
		var textures = new HashSet<string> ();
		// Add returns true only for a new name, so the condition holds on the frame the second
		// texture first shows.
		Until (() => textures.Add (zombie.body.renderer.material.mainTexture.name) && textures.Count == 2, 0.5f);
		Assert.True (zombie.body.transform.position.y > start.y);
		// Form 1 isn't a zigzag form, so the body's x must not change.
		Assert.Equal (start.x, zombie.body.transform.position.x);
		Run ("tap body", "wait 0.02");
		Assert.False (zombie.body.activeInHierarchy);
		// Killing form 1, with rating 10, is expected to add 5 points.
		Assert.Equal (5, GameManager.scores);
		Assert.Equal ("5", GameObject.Find ("Score").GetComponent<TextMesh> ().text);
		float y = zombie.die.transform.position.y;
		Run ("wait 0.1");
		Assert.True (zombie.die.transform.position.y < y);
	}

	[Fact]
	public void AZigzagFormWithVitality2TakesTwoTaps () {
		Round ();
		// Wave 3 is expected to spawn form 4, which zigzags and has vitality 2.
		GameManager.current_wave = 3;
		Run ("wait 1");
		var zombie = Spawned (4);
		float x = zombie.body.transform.position.x;
		Until (() => zombie.body.transform.position.x != x, 0.2f);
		Run ("tap body");
		Assert.True (zombie.body.activeInHierarchy);
		Run ("tap body");
		Assert.False (zombie.body.activeInHierarchy);
		// Two taps on form 4, with rating 20, are expected to add 40 points.
		Assert.Equal (40, GameManager.scores);
	}

	[Fact]
	public void AZombieAtTheCarCostsALife () {
		Round ();
		Run ("wait 2.4");
		// With the spawn interval factor at 1000, no new zombie comes while the first walks to the
		// car.
		GameManager.kTime = 1000;
		var output = Output (() => {
			Until (() => GameManager.lives < 3, 45);
			Run ("wait 0.1");
		});
		// The vibration and the sound are expected as console output lines.
		Assert.Contains ("vibrate", output);
		Assert.Contains ("sound hit", output);
		Assert.True (Shown ("splash"));
		Assert.True (Shown ("orange"));
		Assert.False (Shown ("green"));
		Run ("tap BtnPause", "wait 0.5");
		// The splash lasts 0.5 s, so it is gone after a pause and a 0.5 s wait.
		Assert.False (Shown ("splash"));
	}

	[Fact]
	public void MedKitFallsWithOneLifeLeftAndGivesLivesBack () {
		Round ();
		GameManager.kTime = 1000;
		var medkit = GameObject.Find ("MedKit");
		Run ("wait 46");
		// After 46 s with all three lives, the medkit has not moved from y 800.
		Assert.Equal (800, medkit.transform.position.y);
		GameManager.lives = 1;
		Until (() => medkit.transform.position.y < 600, 50);
		float y = medkit.transform.position.y;
		var output = Output (() => Run ("tap MedKit", "wait 0.1"));
		Assert.Equal (2, GameManager.lives);
		Assert.Contains ("sound medkit", output);
		Assert.True (medkit.transform.position.y > y);
		// After the pickup the medkit's alpha is below 1.
		Assert.True (medkit.renderer.material.GetColor ("_Color").a < 1);
	}

	[Fact]
	public void LosingPausesShowsAccuracyAndSavesTheRecord () {
		Round ();
		// One hit and one miss make the accuracy of 50 checked below.
		Run ("wait 2.4", "tap body", "tap road");
		GameManager.lives = 1;
		Until (() => GameManager.lives < 1, 45);
		Run ("wait 0.02");
		Assert.True (GameManager.isPause);
		Assert.True (Shown ("LosePanel"));
		Assert.Equal (50, GameManager.accuracy);
		GameManager.record = 0;
		SaveLoad.BinaryLoad ();
		// Losing saves the score of 5 from the one kill as the record.
		Assert.Equal (5, GameManager.record);
		Run ("tap BtnLoseYes", "wait 0.1");
		Assert.True (Shown ("ReadyPanel"));
		Assert.Equal (3, GameManager.lives);
		Assert.Equal (0, GameManager.scores);
		// Lives are set to 0 again so the lose panel opens once more in the new round.
		GameManager.lives = 0;
		Run ("wait 0.02", "tap BtnLoseNo", "wait 0.6");
		Assert.Equal ("Menu", GameManager.current_scene);
	}

	[Fact]
	public void LosingWithNoTapsGivesNoAccuracyAndKeepsABetterRecord () {
		Round ();
		// With no taps the accuracy must come out 0, and the score of 50 must not replace the
		// better record of 100.
		GameManager.accuracy = 99;
		GameManager.record = 100;
		GameManager.scores = 50;
		GameManager.lives = 0;
		Run ("wait 0.02");
		Assert.Equal (0, GameManager.accuracy);
		Assert.Equal (100, GameManager.record);
		SaveLoad.BinaryLoad ();
		// The file in the fresh folder still holds 0, so losing with a lower score did not write
		// the record.
		Assert.Equal (0, GameManager.record);
	}

	[Fact]
	public void ShotsShowAtTheTapAndARoadTapIsAMiss () {
		Round ();
		Run ("wait 0.1", "tap road", "wait 0.02");
		Assert.Equal (1, GameManager.tap_count_no);
		// A road tap at the screen's centre puts boom at world (0, 0), at its z of -8.
		Assert.Equal ("(0.0, 0.0, -8.0)", GameObject.Find ("boom").transform.position.ToString ());
		Assert.True (Shown ("shoot"));
		Run ("wait 0.1");
		Assert.False (Shown ("boom"));
		// Tapping the sound button must not show boom again.
		Run ("tap BtnSound", "wait 0.02");
		Assert.False (Shown ("boom"));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn () {
		Round ();
		Run ("wait 0.1");
		var output = Output (() => Run ("tap BtnSound", "tap road", "wait 0.1"));
		Assert.False (GameManager.soundEnabled);
		// With sound off, the tap and the shot give no "sound" lines at all.
		Assert.DoesNotContain ("sound", output);
		output = Output (() => Run ("tap BtnSound", "tap road", "wait 0.1"));
		Assert.Contains ("sound click", output);
		Assert.Contains ("sound shoot", output);
	}

	[Fact]
	public void TheRoadScrollsAndTheBackgroundChangesAtWave6 () {
		Round ();
		var road = GameObject.Find ("road").renderer.material;
		var background = GameObject.Find ("Background");
		float y = background.transform.position.y;
		Run ("wait 0.1");
		// The road's texture offset tracks Time.time times 0.6, to three decimals.
		Assert.Equal (Time.time * 0.6f, road.GetTextureOffset ("_MainTex").y, 3);
		Assert.True (background.transform.position.y < y);
		GameManager.current_wave = 6;
		Until (() => Shown ("Most"), 5);
		Assert.Equal ("Background6", background.renderer.material.mainTexture.name);
		Run ("tap BtnPause");
		float offset = road.GetTextureOffset ("_MainTex").y;
		Run ("wait 0.1");
		// While paused, the road's offset does not change.
		Assert.Equal (offset, road.GetTextureOffset ("_MainTex").y);
	}

	[Fact]
	public void MainContainerFitsTheScreenAndKeepsItAwake () {
		Screen.width = 1080;
		Screen.height = 1920;
		try {
			Menu ();
			var scale = GameObject.Find ("MainContainer").transform.localScale;
			// The screen's 1080 / 1920 = 0.5625 against the view's 800 / 1280 = 0.625 gives 0.9
			// for x, with y left at 1.
			Assert.Equal (0.9f, scale.x, 3);
			Assert.Equal (1f, scale.y, 3);
			// Unity's SleepTimeout.NeverSleep is -1.
			Assert.Equal (-1, Screen.sleepTimeout);
		} finally {
			// The 800 x 1280 screen is restored so that the other tests see it.
			Screen.width = 800;
			Screen.height = 1280;
		}
	}

	[Fact]
	public void SaveFileIsMadeSavedAndLoadedAtEachPlatformsPath () {
		var folder = Directory.CreateTempSubdirectory ().FullName;
		Application.dataPath = folder;
		GameManager.current_platform = 2;
		SaveLoad.BinaryLoad ();
		// Loading from an empty folder makes the file and leaves the record at 0.
		Assert.True (File.Exists (folder + "/gamedata.unity"));
		Assert.Equal (0, GameManager.record);
		Save (folder, 42, false);
		GameManager.record = 0;
		GameManager.soundEnabled = true;
		SaveLoad.BinaryLoad ();
		Assert.Equal (42, GameManager.record);
		Assert.False (GameManager.soundEnabled);
		GameManager.current_platform = 3;
		Application.dataPath = "/var/mobile/Applications/App/Game.app/Data";
		SaveLoad.InitPath ();
		// On iPhone the file goes into Documents beside the app's folder: two levels up from the
		// Data folder.
		Assert.Equal ("/var/mobile/Applications/App/Documents/gamedata.unity", SaveLoad.file_name);
		GameManager.current_platform = 4;
		Application.persistentDataPath = "/data/files";
		SaveLoad.InitPath ();
		// On Android it goes into Application.persistentDataPath.
		Assert.Equal ("/data/files/gamedata.unity", SaveLoad.file_name);
	}
}
