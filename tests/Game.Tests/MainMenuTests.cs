/*
 * Drives the splash screen, main menu, save slots, options and quit dialogs through HostTest's
 * text input commands, and checks the loaded scene, SaveMaster's slots and the PlayerPrefs keys.
 * Saves live in six slots whose PlayerPrefs keys start with the slot id, such as "0Hardcore". The
 * test constructors press Space to skip the splash or add saves first, so each test starts on the
 * main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplashTests : HostTest
{
	[Fact]
	public void SplashLoadsTheMenuAfterItsDuration()
	{
		// The splash is still showing at 4.9 s and gone by 5.1 s, so its duration lies between
		// those two.
		Input("wait 4.9");
		Assert.Equal(Scenes.Splash, Application.loadedLevelName);
		Input("wait 0.2");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
	}

	[Fact]
	public void AKeyOrAClickSkipsTheSplash()
	{
		Input("press Space");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Restart();
		Input("press Mouse0");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
	}
}

public class NewGameTests : HostTest
{
	/// <summary>
	/// Skips the splash so that every test here starts on the main menu.
	/// </summary>
	public NewGameTests() { Input("press Space", "wait 0.05"); }

	[Fact]
	public void CreateMakesASaveAndLoadsTheGameScene()
	{
		Input("type Name Island One", "click Custom Seed", "type Seed bluefish", "click Hardcore", "click Create", "wait 0.1");
		Assert.Equal("JohnsTestScene", Application.loadedLevelName);
		// The first save goes into slot 0, which is also made current.
		Assert.Equal("Island One", SaveMaster.GetSaveNames(6)[0]);
		Assert.Equal(0, SaveMaster.currentSaveID);
		Assert.Equal(1, PlayerPrefs.GetInt("0Hardcore"));
		// A stable hash: the same seed text gives the same world seed in every run.
		Assert.Equal("Seed: -1342725794", FindGUIText("Seed"));
	}

	static string FindGUIText(string name) { return GameObject.Find(name).GetComponent<GUIObject>().text.text; }

	[Fact]
	public void BlankNamesAreNumberedAndFullSlotsShowTheDialog()
	{
		// Returns to the menu after each Create, so that all six slots are filled with blank
		// names.
		for(int i = 0; i < 6; i++) { Input("click Create", "wait 0.05"); Application.LoadLevel(Scenes.MainMenu); Input("wait 0.05"); }
		Assert.Equal(new[] { "Game 1", "Game 2", "Game 3", "Game 4", "Game 5", "Game 6" }, SaveMaster.GetSaveNames(6));
		Input("click Create");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.Contains("Save game slots are full!", Screen());
		// The counter reads 7 after six saves and a seventh Create that was refused.
		Assert.Equal(7, PlayerPrefs.GetInt("SaveNumber"));
	}

	[Fact]
	public void ADeletedSlotIsReusedFirstButNumbersKeepRising()
	{
		// AddSave returns the slot it used, filling slots 0, 1 and 2 in order.
		Assert.Equal(0, SaveMaster.AddSave(new NewSaveParams { name = "A" }));
		Assert.Equal(1, SaveMaster.AddSave(new NewSaveParams { name = "B" }));
		Assert.Equal(2, SaveMaster.AddSave(new NewSaveParams { name = "C" }));
		string oldPrefix = PlayerPrefs.GetString("1Prefix");
		SaveMaster.DeleteSave(1);
		Assert.False(SaveMaster.IsValidSaveID(1));
		// The freed slot 1 is handed out before any unused slot.
		Assert.Equal(1, SaveMaster.AddSave(new NewSaveParams { name = "D" }));
		// The new save in the old slot does not read the deleted save's data.
		Assert.NotEqual(oldPrefix, PlayerPrefs.GetString("1Prefix"));
		// The three unused slots show as empty names.
		Assert.Equal(new[] { "A", "D", "C", "", "", "" }, SaveMaster.GetSaveNames(6));
	}

	[Fact]
	public void TheOldNewGameWindowMakesASaveToo()
	{
		Input("click Play");
		Assert.Contains("window Old New Game open", Screen());
		Input("type Game Name Old Style", "click Hardcore Toggle", "click Start", "wait 0.05");
		Assert.Equal("AlexsTestScene", Application.loadedLevelName);
		Assert.Equal("Old Style", SaveMaster.GetSaveNames(6)[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("0Hardcore"));
	}
}

public class SavesMenuTests : HostTest
{
	public SavesMenuTests()
	{
		SaveMaster.AddSave(new NewSaveParams { name = "First" });
		SaveMaster.AddSave(new NewSaveParams { name = "Second" });
		Input("press Space", "wait 0.05");
	}

	[Fact]
	public void LoadingASlotOpensThatSave()
	{
		Input("click Load Game");
		// The menu numbers slots from 1, so "Slot 2" is save id 1.
		Assert.Contains("text Slot 2 Label: Second", Screen());
		Input("click Slot 2", "wait 0.05");
		Assert.Equal("JohnsTestScene", Application.loadedLevelName);
		Assert.Equal(1, SaveMaster.currentSaveID);
		Restart();
		// "Save 1" opens save id 0 and loads a different scene from the one reached through the
		// Load Game list.
		Input("press Space", "wait 0.05", "click Save 1", "wait 0.05");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal(0, SaveMaster.currentSaveID);
	}

	[Fact]
	public void DeleteAsksFirstAndOnlyTheConfirmedSlotGoes()
	{
		Input("click Load Game", "click Delete 1");
		// The confirmation text includes the save's name.
		Assert.Contains("First /  / Are you sure you want to delete this save?", Screen());
		Input("click Cancel", "click Delete 2", "click Okay");
		Assert.Equal(new[] { "First", "", "", "", "", "" }, SaveMaster.GetSaveNames(6));
		Assert.DoesNotContain("Second", Screen());
	}

	[Fact]
	public void ContinuePlaysTheCurrentSaveElsePlayOpensNewGame()
	{
		SaveMaster.currentSaveID = 1;
		Input("click Continue", "wait 0.05");
		Assert.Equal("JohnsTestScene", Application.loadedLevelName);
		// With no current save (-1), Continue leaves the menu as it is.
		SaveMaster.currentSaveID = -1;
		Application.LoadLevel(Scenes.MainMenu);
		Input("wait 0.05", "click Continue", "wait 0.05");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Input("click Play", "wait 0.05");
		Assert.Contains("window Old New Game open", Screen());
	}

	[Fact]
	public void ClearSavesOnlyOnYes()
	{
		Input("click Clear Saves", "click No");
		Assert.Equal("First", SaveMaster.GetSaveNames(6)[0]);
		Assert.Contains("window Old Menu open", Screen());
		Input("click Clear Saves", "click Yes");
		Assert.All(SaveMaster.GetSaveNames(6), n => Assert.Equal("", n));
		Assert.Contains("window Old Menu open", Screen());
	}
}

public class OptionsTests : HostTest
{
	[Fact]
	public void AppliedOptionsAreSavedAppliedAndReadBackNextRun()
	{
		Input("press Space", "click Options", "click Bloom", "type Field of View 75", "type Master Volume 0.5");
		Input("click Invert Y Axis", "type Mouse Sensitivity 5", "click Old Ocean Graphics");
		// Options are not written to PlayerPrefs until Apply is clicked.
		Assert.False(PlayerPrefs.HasKey("SaltGlobalOptionsbloom"));
		Input("click Apply");
		Assert.Equal(0, PlayerPrefs.GetInt("SaltGlobalOptionsbloom"));
		Assert.False(Camera.main.GetComponent<Bloom>().enabled);
		Assert.Equal(0.5f, AudioListener.volume);

		Restart();
		Input("press Space", "wait 0.05");
		// After a restart, the stored options are applied to the menu camera before the Options
		// window is opened.
		Assert.False(Camera.main.GetComponent<Bloom>().enabled);
		Assert.True(Camera.main.GetComponent<SunShafts>().enabled);
		Assert.Equal(75f, Camera.main.fieldOfView);
		Input("click Options");
		var screen = Screen();
		Assert.Contains("toggle Bloom: off", screen);
		Assert.Contains("slider Master Volume: 0.5", screen);

		SaveMaster.AddSave(new NewSaveParams { name = "Game" });
		SaveMaster.currentSaveID = 0;
		// The mouse and ocean options are checked in the game scene, which needs a save to
		// continue.
		Input("click Continue", "wait 0.05");
		var look = Camera.main.GetComponent<MouseLook>();
		Assert.Equal(5f, look.sensitivityY);
		Assert.Equal(-1f, look.inversionScalar);
		Assert.StartsWith("Simple Ocean", GameObject.Find("Ocean").renderer.sharedMaterial.name);
	}

	[Fact]
	public void AnOptionListenerThatIsDestroyedIsNotCalledByALaterApply()
	{
		Input("press Space", "add LoadMouseSensitivity", "wait 0.05");
		var bloom = Camera.main.GetComponent<Bloom>();
		Object.Destroy(Camera.main.gameObject);
		Object.Destroy(Object.FindObjectOfType<LoadMouseSensitivity>().gameObject);
		// Apply runs after the camera and the added LoadMouseSensitivity object have both been
		// destroyed. No exception must be logged, and the bloom reference is left untouched.
		Input("wait 0.05", "click Options", "click Bloom", "click Apply");
		Assert.True(bloom.enabled);
		Assert.DoesNotContain(Debug.Lines(), l => l.StartsWith("Exception"));
	}
}

public class QuitAndWebPageTests : HostTest
{
	public QuitAndWebPageTests() { Input("press Space", "wait 0.05"); }

	[Fact]
	public void EachAsksBeforeItActs()
	{
		Input("click Web Page");
		Assert.Contains("gui: This will open an external web browser. Is this ok?", Screen());
		Input("click Cancel");
		// Cancelling records no URL in Engine.openedURLs.
		Assert.Empty(Engine.openedURLs);
		Input("click Web Page", "click Yes");
		Assert.Equal(new[] { "https://example.com/game" }, Engine.openedURLs);

		Input("click Quit", "click No");
		Assert.False(Engine.quitCalled);
		Input("click Quit", "click Yes");
		Assert.True(Engine.quitCalled);
	}

	[Fact]
	public void ExitQuitsAtOnce()
	{
		// Exit calls quit without any confirmation dialog.
		Input("click Exit");
		Assert.True(Engine.quitCalled);
	}
}
