/*
 * Builds the main menu scene in code: the shared systems and camera, then a canvas whose uGUI
 * buttons open the new-game, load and options panels through MainMenuController.OpenThisWindow,
 * then the old GUI windows. Every object comes from Make, so it stays inactive while its fields
 * are assigned and listeners added, and Build activates it only after this builder returns. One
 * DialogBoxController is shared by the new-game and load panels. The old GUI half is a separate
 * set of root objects laid out in fixed screen pixels and drawn through GUIMaster.
 */
using UnityEngine;
using UnityEngine.UI;

// The main menu: the uGUI menu (new game, load, options, exit) and the old GUI menu (continue, play,
// load slots, clear saves, quit, web page), with the dialogs of both.
public static partial class Scenes
{
	static void BuildMainMenu()
	{
		// The systems and camera are added to _made first, so Build's root pass activates them
		// before the canvas and the menu components under it.
		BuildSystems();
		BuildCamera();
		Make<UnlockMouseOnStart>("Unlock Mouse");

		var canvas = Make("Canvas");
		canvas.AddComponent<Animator>();
		var menu = canvas.AddComponent<MainMenuController>();

		// The uGUI dialog.
		var dialogGO = Make("Dialog Box", canvas.transform);
		var dialogBox = dialogGO.AddComponent<DialogBoxController>();
		// The text and buttons made here stay in _made and are set active by Build, but they still
		// don't wake while their parent box is left inactive.
		dialogBox.dialogText = UText("Dialog Box Text", dialogGO.transform, "");
		dialogBox.okayButton = UButton("Okay", dialogGO.transform, null);
		dialogBox.cancelButton = UButton("Cancel", dialogGO.transform, null);
		// The dialog starts hidden: it is left inactive until EnableDialog shows it.
		_made.Remove(dialogGO);

		// New game.
		var newGamePanel = Make("New Game Panel", canvas.transform);
		newGamePanel.AddComponent<Animator>();
		var newGame = newGamePanel.AddComponent<NewgameController>();
		newGame.SeedTypeLabel = UText("Seed Type", newGamePanel.transform, "Default");
		// GetComponent finds the Animator added to this panel just above, so that line must come
		// first.
		newGame.worldSeedAnimator = newGamePanel.GetComponent<Animator>();
		var create = newGamePanel.AddComponent<CreateNewGameButtonActionBeta>();
		create.dialogBox = dialogBox;
		create.nameTextbox = UField("Name", newGamePanel.transform);
		create.seedbox = UField("Seed", newGamePanel.transform);
		// Changing this toggle calls NewgameController.ToggleSeedType with the new state.
		create.customSeedToggle = UToggle("Custom Seed", newGamePanel.transform, false, newGame.ToggleSeedType);
		create.hardcoreToggle = UToggle("Hardcore", newGamePanel.transform, false, null);
		var randomize = newGamePanel.AddComponent<RandomizeSeed>();
		// RandomizeSeed writes into the same InputField that the create action reads the seed
		// from.
		randomize.textfield = create.seedbox;
		UButton("Randomize", newGamePanel.transform, randomize.Randomize);
		UButton("Create", newGamePanel.transform, create.OnButtonPressed);
		// The opening buttons sit on the canvas rather than inside their panels, so they can be
		// clicked while the panel is closed.
		UButton("New Game", canvas.transform, () => menu.OpenThisWindow(newGamePanel));

		// Load and delete.
		var loadPanel = Make("Load Panel", canvas.transform);
		loadPanel.AddComponent<Animator>();
		var load = loadPanel.AddComponent<LoadGameController>();
		load.dialogBox = dialogBox;
		// Six slots: the loop makes buttons labelled "Slot 1" to "Slot 6" and "Delete 1" to
		// "Delete 6", with ids 0 to 5.
		load.saveButtons = new Button[6];
		for(int i = 0; i < 6; i++)
		{
			// A fresh copy per pass is needed because a C# for loop shares one i across passes;
			// lambdas capturing i directly would all see 6 once the loop ends.
			int id = i;
			load.saveButtons[i] = UButton("Slot " + (i + 1), loadPanel.transform, () => load.LoadGame(id));
			UButton("Delete " + (i + 1), loadPanel.transform, () => load.DeleteGameConfirmation(id));
		}
		// The panel is opened first, then the controller's Open runs.
		UButton("Load Game", canvas.transform, () => { menu.OpenThisWindow(loadPanel); load.Open(); });

		BuildOptionsPanel(canvas.transform, menu);
		var exit = canvas.AddComponent<MainMenuExitButtonAction>();
		UButton("Exit", canvas.transform, exit.ExitGame);

		BuildOldMenu();
		BuildMenuExtras();
	}

	/// <summary>
	/// Each control writes its value into an OptionsController field as it changes. The graphics
	/// and sound refreshers hold the same controls so they can set them back from the stored
	/// options. Effects toggles start on, the rest off.
	/// </summary>
	static void BuildOptionsPanel(Transform canvas, MainMenuController menu)
	{
		var panel = Make("Options Panel", canvas);
		panel.AddComponent<Animator>();
		var options = panel.AddComponent<OptionsController>();
		var graphics = panel.AddComponent<GraphicsMenuRefresher>();
		var sound = panel.AddComponent<SoundMenuRefresher>();
		var p = panel.transform;
		graphics.bloom = UToggle("Bloom", p, true, v => options.bloom = v);
		graphics.hdr = UToggle("HDR", p, true, v => options.hdr = v);
		graphics.sunshafts = UToggle("Sunshafts", p, true, v => options.sunshafts = v);
		graphics.shadows = UToggle("Shadows", p, true, v => options.shadows = v);
		graphics.forwardRendering = UToggle("Forward Rendering", p, false, v => options.forwardRendering = v);
		graphics.oldOceanGraphics = UToggle("Old Ocean Graphics", p, false, v => options.oldOceanGraphics = v);
		graphics.invertYAxis = UToggle("Invert Y Axis", p, false, v => options.invertYAxis = v);
		graphics.controllerEnabled = UToggle("Controller", p, false, v => options.controllerEnabled = v);
		graphics.fastLoadMode = UToggle("Fast Load", p, false, v => options.fastLoadMode = v);
		var shadowText = UText("Shadow Resolution Value", p, "");
		// Made with no listener because its listener needs the SliderOptionController that is only
		// added to the slider's object next.
		graphics.shadowResolution = USlider("Shadow Resolution", p, 0, 5, true, null);
		var shadowSlider = graphics.shadowResolution.gameObject.AddComponent<SliderOptionController>();
		shadowSlider.optionText = shadowText;
		shadowSlider.optionSlider = graphics.shadowResolution;
		// Each change stores the value and then has the text label redrawn from the slider.
		graphics.shadowResolution.onValueChanged.AddListener(v => { options.shadowResolution = v; shadowSlider.updateText(); });
		// Field of view runs 40 to 100 and mouse sensitivity 0.5 to 10, both as fractions; island
		// distance takes only whole steps 1 to 4.
		graphics.fieldOfView = USlider("Field of View", p, 40, 100, false, v => options.fieldOfView = v);
		graphics.mouseSensitivity = USlider("Mouse Sensitivity", p, 0.5f, 10, false, v => options.mouseSensitivity = v);
		graphics.islandSpawnDistance = USlider("Island Distance", p, 1, 4, true, v => options.islandSpawnDistance = v);
		// The volume sliders apply the sound options at once, while the other controls wait for
		// the Apply button.
		sound.masterVolumeSlider = USlider("Master Volume", p, 0, 1, false, v => { options.masterVolume = v; options.ApplySoundOptions(); });
		sound.musicVolumeSlider = USlider("Music Volume", p, 0, 1, false, v => { options.musicVolume = v; options.ApplySoundOptions(); });
		UButton("Apply", p, options.ApplyOptions);
		// On opening, the options are reset, the controls refreshed from them, and
		// sliderInitialized is set only after both refreshes.
		UButton("Options", canvas, () =>
		{
			menu.OpenThisWindow(panel);
			options.ResetOptions();
			graphics.RefreshOptions();
			sound.RefreshOptions();
			options.sliderInitialized = true;
		});
	}

	// The old GUI menu, drawn through GUIMaster.
	static void BuildOldMenu()
	{
		// Five buttons stacked at x 40, each 40 pixels high, with tops 50 pixels apart from y 200
		// to 400; Continue and Play both get the same hidden new-game window.
		var window = Make<GUIWindow>("Old Menu");
		var w = window.transform;
		var newGameWindow = BuildOldNewGameWindow();
		OldButton<GUIButton>("Continue", w, "Continue", new Rect(40, 200, 200, 40)).gameObject.AddComponent<ContinueButtonAction>().newGameWindow = newGameWindow;
		OldButton<GUIButton>("Play", w, "Play", new Rect(40, 250, 200, 40)).gameObject.AddComponent<PlayButtonAction>().newGameWindow = newGameWindow;
		OldButton<GUIButton>("Clear Saves", w, "Clear saves", new Rect(40, 300, 200, 40)).gameObject.AddComponent<MainMenuClearSavesButtonAction>();
		OldButton<GUIButton>("Quit", w, "Quit", new Rect(40, 350, 200, 40)).gameObject.AddComponent<QuitButtonAction>();
		OldButton<GUIButton>("Web Page", w, "Web page", new Rect(40, 400, 200, 40)).gameObject.AddComponent<OpenURLButtonAction>().URL = "https://example.com/game";

		// The load dialog is its own root, not a child of the old menu window; its six
		// empty-labelled buttons take tops 200, 250, up to 450 at x 300.
		var loadDialog = Make<LoadGameDialog>("Load Game Dialog");
		loadDialog.saveButtons = new GUIButton[6];
		for(int i = 0; i < 6; i++)
			loadDialog.saveButtons[i] = OldButton<GUIButton>("Save " + (i + 1), loadDialog.transform, "", new Rect(300, 200 + 50 * i, 200, 40));
	}

	/// <summary>
	/// Builds the old new-game window with its own draw flag off and returns it for the Continue
	/// and Play actions. The Start action reads the name, seed and two toggles placed above it in
	/// the column at x 600.
	/// </summary>
	static GUIWindow BuildOldNewGameWindow()
	{
		var window = Make<GUIWindow>("Old New Game");
		window.appearance.draw = false;
		var w = window.transform;
		var start = OldButton<GUIButton>("Start", w, "Start", new Rect(600, 400, 200, 40)).gameObject.AddComponent<CreateNewGameButtonAction>();
		start.nameTextbox = OldText("Game Name", w, "", new Rect(600, 200, 200, 30));
		start.seedbox = OldText("Game Seed", w, "", new Rect(600, 250, 200, 30));
		start.customSeedToggle = OldButton<GUIToggleButton>("Custom Seed Toggle", w, "", new Rect(600, 300, 200, 30));
		start.hardcoreToggle = OldButton<GUIToggleButton>("Hardcore Toggle", w, "", new Rect(600, 350, 200, 30));
		var slot = OldButton<GUIButton>("Save File", w, "Empty", new Rect(820, 200, 200, 40)).gameObject.AddComponent<SaveFileButtonAction>();
		// The save-file button is given the very window it sits in as its seed-select dialog.
		slot.seedSelectDialog = window;
		return window;
	}
}
