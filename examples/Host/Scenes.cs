/*
 * RegisterAll gives Engine one factory per scene name, each running a builder inside Build; the
 * three game scene names all share BuildGame. Builders create objects only through Make, Make<T>
 * and the Old and U helpers, which all add to _made, a static list shared by every part of Scenes.
 * Build clears that list, runs the builder, activates the children and then the roots, and clears
 * it again. An object made outside a Build stays inactive and is dropped from the list at the next
 * Build's first Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scene builders: what the scenes and prefabs would hold, made in code. Objects are made inactive,
// their fields set, then activated together, so Awake sees the fields as it would after a scene load.
public static partial class Scenes
{
	public const string Splash = "Splash";
	public const string MainMenu = "MainMenu";
	public static readonly string[] GameScenes = { "MainScene", "JohnsTestScene", "AlexsTestScene" };

	/// <summary>
	/// The objects made by the running build, in creation order; Build's root pass activates them
	/// in this order.
	/// </summary>
	static readonly List<GameObject> _made = new List<GameObject>();

	public static void RegisterAll()
	{
		Engine.RegisterScene(Splash, () => Build(BuildSplash));
		Engine.RegisterScene(MainMenu, () => Build(BuildMainMenu));
		foreach(var name in GameScenes) Engine.RegisterScene(name, () => Build(BuildGame));
	}

	static void Build(System.Action builder)
	{
		// Drops anything left by Make calls made outside a build, so those are never activated.
		_made.Clear();
		builder();
		// Children first, while their roots are still inactive, so each hierarchy wakes whole, as a scene's does.
		foreach(var go in _made.ToArray()) if(go.transform.parent != null) go.SetActive(true);
		// Setting children active again does nothing; activating a root is what wakes its whole
		// hierarchy.
		foreach(var go in _made.ToArray()) go.SetActive(true);
		_made.Clear();
	}

	// A new inactive GameObject; the scene activates it when it is built.
	public static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		// The local position is zeroed after parenting, so a child starts at its parent's origin.
		if(parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
		_made.Add(go);
		return go;
	}

	public static T Make<T>(string name, Transform parent = null) where T : Component
	{
		// The component is added while the object is inactive, so its Awake waits for Build's
		// activation.
		return Make(name, parent).AddComponent<T>();
	}

	// ---- the splash ----

	static void BuildSplash()
	{
		Make<PelnomexLogoLogic>("Logo").screenDurationSeconds = 5f;
	}

	// ---- shared pieces ----

	static MouseMaster BuildSystems()
	{
		// Only the MouseMaster reference is returned; the others are reached through their own
		// objects.
		Make<GameOptionsMaster>("GameOptionsMaster");
		Make<SaveMaster>("SaveMaster");
		var mouse = Make<MouseMaster>("MouseMaster");
		Make<InputMode>("InputMode");

		var gui = Make<GUIMaster>("GUIMaster");
		var dialog = Make<DialogGUI>("Dialog", gui.transform);
		// The dialog starts hidden. Its box is 400 by 200 at (440, 260); the text sits 20 pixels
		// inside it, and Yes and No are placed at x 460 and 660 near its bottom.
		dialog.appearance.draw = false;
		dialog.position.pixelInset = new Rect(440, 260, 400, 200);
		dialog.messageText = OldText("Dialog Text", dialog.transform, "", new Rect(460, 280, 360, 100));
		dialog.trueButton = OldButton<GUIButton>("Dialog Yes", dialog.transform, "Yes", new Rect(460, 400, 160, 40));
		dialog.falseButton = OldButton<GUIButton>("Dialog No", dialog.transform, "No", new Rect(660, 400, 160, 40));
		gui.dialogWindow = dialog;
		gui.infoGUI = OldText("Info Text", gui.transform, "", new Rect(440, 660, 400, 40));
		// AnimateGUIObject on the info text is given an offset of (0, 60).
		gui.infoGUI.gameObject.AddComponent<AnimateGUIObject>().offset = new Vector2(0, 60);
		gui.outgoingDamageGUI = Make<GUIDamageTextQueue>("Outgoing Damage", gui.transform);
		gui.incomingDamageGUI = Make<GUIDamageTextQueue>("Incoming Damage", gui.transform);

		var music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicMaster>().normalVolume = 0.8f;
		music.AddComponent<VolumeOptions>();
		return mouse;
	}

	// The main camera with the image effects and the option listeners that drive them.
	static Camera BuildCamera(Transform parent = null)
	{
		var go = Make("Main Camera", parent);
		// The MainCamera tag is what Unity's Camera.main looks up.
		go.tag = "MainCamera";
		var camera = go.AddComponent<Camera>();
		var bloom = go.AddComponent<Bloom>();
		var tonemapping = go.AddComponent<Tonemapping>();
		var shafts = go.AddComponent<SunShafts>();
		// Each option component is handed the effect it drives; the sun shafts option takes an
		// array, here of one.
		go.AddComponent<BloomOption>().bloomScript = bloom;
		go.AddComponent<HDROption>().tonemapper = tonemapping;
		go.AddComponent<SunshaftsOption>().sunshafts = new[] { shafts };
		go.AddComponent<ForwardRenderingOption>();
		go.AddComponent<ShadowOption>();
		go.AddComponent<LoadFOV>();
		go.AddComponent<AudioListener>();
		return camera;
	}

	public static GUIObject OldText(string name, Transform parent, string text, Rect rect)
	{
		var o = Make<GUIObject>(name, parent);
		o.text.text = text;
		o.position.pixelInset = rect;
		// With ignoreTransformPosition set, pixelInset is used as absolute screen pixels, so the
		// parent's transform has no effect on placement; OldButton below does the same.
		o.position.ignoreTransformPosition = true;
		return o;
	}

	public static T OldButton<T>(string name, Transform parent, string text, Rect rect) where T : GUIButton
	{
		var b = Make<T>(name, parent);
		b.text.text = text;
		b.position.pixelInset = rect;
		b.position.ignoreTransformPosition = true;
		return b;
	}

	public static Text UText(string name, Transform parent, string text)
	{
		var t = Make<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Button UButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		var b = Make<Button>(name, parent);
		// The label is a child Text named after the button plus " Label", showing the button's
		// name; a null onClick adds no listener.
		UText(name + " Label", b.transform, name);
		if(onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static Toggle UToggle(string name, Transform parent, bool isOn, UnityEngine.Events.UnityAction<bool> onChange)
	{
		var t = Make<Toggle>(name, parent);
		t.isOn = isOn;
		// The initial isOn is set before the listener is added, so this assignment never reaches
		// onChange.
		if(onChange != null) t.onValueChanged.AddListener(onChange);
		return t;
	}

	public static Slider USlider(string name, Transform parent, float min, float max, bool whole, UnityEngine.Events.UnityAction<float> onChange)
	{
		var s = Make<Slider>(name, parent);
		s.minValue = min;
		s.maxValue = max;
		s.wholeNumbers = whole;
		if(onChange != null) s.onValueChanged.AddListener(onChange);
		return s;
	}

	public static InputField UField(string name, Transform parent)
	{
		var f = Make<InputField>(name, parent);
		f.text = UText(name + " Text", f.transform, "");
		return f;
	}
}
