/*
 * Drives the game from text lines, one line at a time. Execute splits a line into a command word
 * and its argument, turns it into input, UI actions or scene changes, and then advances the engine
 * by a frame or by a span of time so that the effect shows. Click, Hover and Type find their
 * targets by object name or shown text among active components. Screen and Look write what is
 * visible to the TextWriter given at construction. Commands share no state beyond that writer, and
 * a quit line makes Execute return false to signal the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The player's input lines: wait, press, hold, axis, click, type, hover, screen, look, add and quit.
public class HostConsole
{
	/// <summary>
	/// Unknown commands and failed lookups are reported here as text rather than thrown.
	/// </summary>
	readonly TextWriter output;

	public HostConsole(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same under any system locale. An empty
	/// or non-numeric string makes float.Parse throw FormatException, which escapes Execute.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs one line; false once the line was quit.
	public bool Execute(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped and still return true, so a script can
		// hold comments.
		if(line == "" || line.StartsWith("#")) return true;
		// Splits only at the first space. "hold Jump Key 0.5" gives command "hold" and rest "Jump
		// Key 0.5", and the inner spaces of rest are kept.
		var parts = line.Split(' ', 2);
		string command = parts[0], rest = parts.Length > 1 ? parts[1].Trim() : "";
		// For commands whose last word is a number. From "Jump Key 0.5", lastWord is "0.5" and
		// allButLast is "Jump Key". With no space in rest, lastWord is empty and allButLast is the
		// whole rest.
		string lastWord = rest.Contains(' ') ? rest.Substring(rest.LastIndexOf(' ') + 1) : "";
		string allButLast = rest.Contains(' ') ? rest.Substring(0, rest.LastIndexOf(' ')) : rest;
		switch(command)
		{
			case "wait": Engine.Run(Number(rest)); break;
			case "press": Input.Press(rest); Engine.RunFrame(); break;
			case "hold":
				// The hold length is turned into a frame count and raised to at least one, so a
				// very short hold still presses for one frame. For example, 0.5 with a frameStep
				// of 0.02 holds for 25 frames. The engine then runs for the same span, so the hold
				// plays out before the next line.
				Input.Hold(allButLast, Mathf.Max(1, Mathf.RoundToInt(Number(lastWord) / Engine.frameStep)));
				Engine.Run(Number(lastWord));
				break;
			// axis only sets the value and runs no frame, so it takes effect with the next command
			// that advances time.
			case "axis": Input.SetAxis(allButLast, Number(lastWord)); break;
			case "click":
				if(!Click(rest)) output.WriteLine("nothing to click: " + rest);
				// The frame runs even when nothing was found, so timing is the same whether or not
				// the click landed.
				Engine.RunFrame();
				break;
			case "type":
				if(!Type(rest)) output.WriteLine("no text field: " + rest);
				Engine.RunFrame();
				break;
			// An empty name moves the mouse off every element and is not reported as a failure.
			case "hover": if(!Hover(rest) && rest != "") output.WriteLine("nothing to hover: " + rest); Engine.RunFrame(); break;
			case "screen": Screen(); break;
			case "look": Look(rest); break;
			case "add":
				// Builds an empty object named after the type and attaches a component by that
				// type name. When AddComponent yields null, the object is destroyed again so no
				// empty object is left behind.
				var go = new GameObject(rest);
				if(go.AddComponent(rest) == null) UnityEngine.Object.Destroy(go);
				Engine.RunFrame();
				break;
			// This is the only case that makes Execute return false.
			case "quit": Application.Quit(); return false;
			default: output.WriteLine("unknown command: " + line); break;
		}
		return true;
	}

	/// <summary>
	/// Returns the first component of type T whose object name matches exactly and whose object is
	/// active in the hierarchy. With several matches, the pick follows the order FindObjectsOfType
	/// returns. Null means there is no match.
	/// </summary>
	static T Named<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy);
	}

	// A uGUI Button or Toggle, the game's GUIButton or GUIToggle by name or shown text, an item icon by
	// its item, else an OnGUI button by its text.
	public static bool Click(string name)
	{
		// uGUI controls are tried first, so a Button wins over a GUIButton of the same name.
		// Button.Press's own result is returned, while every later kind counts as clicked once
		// found.
		var button = Named<Button>(name);
		if(button != null) return button.Press();
		var toggle = Named<Toggle>(name);
		if(toggle != null) { toggle.Press(); return true; }
		// Only drawn, enabled GUIButtons count. Exact name matches are ordered first, so a button
		// named "Help" beats another whose label reads "Help".
		var guiButton = UnityEngine.Object.FindObjectsOfType<GUIButton>()
			.Where(b => b.appearance.draw && b.enabled)
			.OrderBy(b => b.name == name ? 0 : 1)
			.FirstOrDefault(b => b.name == name || b.text.text == name);
		if(guiButton != null) { guiButton.Press(); return true; }
		var icon = Icon(name);
		if(icon != null) { icon.Press(); return true; }
		// As a last resort, text in GUI.drawnText that matches exactly is clicked through
		// GUI.Click.
		if(GUI.drawnText.Contains(name)) { GUI.Click(name); return true; }
		return false;
	}

	// A shown item icon, by its item's name or title.
	static ItemIcon Icon(string name)
	{
		// Only icons that are drawn and hold an item count. The name may be the item's object name
		// or its title.
		return UnityEngine.Object.FindObjectsOfType<ItemIcon>()
			.FirstOrDefault(i => i.appearance.draw && i.associatedItem && (i.associatedItem.name == name || i.associatedItem.title == name));
	}

	// Moves the mouse over a shown item icon, by its item, or another GUI element by name, or off them.
	public static bool Hover(string name)
	{
		// Item icons are looked up first, by their item, and then any active GUIObject by its own
		// name.
		GUIObject icon = (GUIObject)Icon(name) ?? Named<GUIObject>(name);
		// GUI rects count y from the top and the mouse counts from the bottom, so y is flipped. A
		// centre at y 100 on a 720-pixel screen puts the mouse at y 620. With nothing found, the
		// mouse goes to (-1, -1), off the screen.
		Input.mousePosition = icon == null ? new Vector3(-1, -1, 0) : new Vector3(icon.screenRect.center.x, UnityEngine.Screen.height - icon.screenRect.center.y, 0);
		return icon != null;
	}

	// "NAME TEXT": an InputField, a Slider (a number) or the game's GUIObject text.
	public static bool Type(string rest)
	{
		// Tries every split at a space, longest name first, so names may contain spaces. "Player
		// Name Bob Smith" first tries the whole string as a name with empty text, then "Player
		// Name Bob" with "Smith", then "Player Name" with "Bob Smith", and so on. The first split
		// whose name matches an active control wins. An empty rest tries nothing and returns
		// false.
		foreach(int cut in Enumerable.Range(1, rest.Length).Where(i => i == rest.Length || rest[i] == ' ').Reverse())
		{
			string name = rest.Substring(0, cut), text = cut < rest.Length ? rest.Substring(cut + 1) : "";
			var field = Named<InputField>(name);
			if(field != null) { field.value = text; return true; }
			var slider = Named<Slider>(name);
			// A slider's text must parse as a number, otherwise FormatException escapes.
			if(slider != null) { slider.value = Number(text); return true; }
			var gui = Named<GUIObject>(name);
			if(gui != null) { gui.text.text = text; return true; }
		}
		return false;
	}

	// What the player would see: the scene, the drawn GUI, the shown uGUI texts and controls, the open
	// windows, the sun's height and the ambient light, the creatures' places and gaits, and the player's
	// position and stats.
	void Screen()
	{
		// Each later section writes only when its objects exist, and singletons are checked before
		// use, so the report still works in scenes that lack them.
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach(var text in GUI.drawnText) output.WriteLine("gui: " + text);
		foreach(var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
			output.WriteLine("text " + text.name + ": " + text.text.Replace("\n", " / "));
		foreach(var b in UnityEngine.Object.FindObjectsOfType<Button>()) output.WriteLine("button " + b.name + (b.enabled && b.interactable ? "" : " (disabled)"));
		foreach(var t in UnityEngine.Object.FindObjectsOfType<Toggle>()) output.WriteLine("toggle " + t.name + ": " + (t.isOn ? "on" : "off"));
		foreach(var s in UnityEngine.Object.FindObjectsOfType<Slider>()) output.WriteLine("slider " + s.name + ": " + s.value.ToString(CultureInfo.InvariantCulture));
		foreach(var f in UnityEngine.Object.FindObjectsOfType<InputField>()) output.WriteLine("field " + f.name + ": " + f.value);
		foreach(var w in UnityEngine.Object.FindObjectsOfType<GUIWindow>().Where(w => w.isOpen)) output.WriteLine("window " + w.name + " open");
		foreach(var slots in UnityEngine.Object.FindObjectsOfType<ItemContainerGUI>().Where(g => g.appearance.draw && g.itemContainer))
			output.WriteLine("container " + slots.itemContainer.name + ": " + string.Join(", ", slots.itemContainer.items.Where(i => i).Select(i => i.fullTitle.Trim() + (i.isStackable ? " x" + i.stackSize : ""))));
		foreach(var bar in UnityEngine.Object.FindObjectsOfType<GUIProgressBar>().Where(b => b.appearance.draw))
			output.WriteLine("bar " + bar.name + ": " + Mathf.RoundToInt(bar.percent * 100) + "%");
		if(IslandPlacement.instance && Player.instance)
		{
			output.WriteLine("player grid cell: " + IslandPlacement.instance.GetPlayerGridLoc());
			// Lists each child of IslandFolder with its generator state. isSpawning is tested
			// before spawned, so an island still spawning is never shown as spawned.
			foreach(Transform island in IslandPlacement.instance.transform.Find("IslandFolder"))
			{
				var generator = island.GetComponent<IslandGenerator>();
				output.WriteLine("island " + island.name + ": " + (generator.isSpawning ? "spawning" : generator.spawned ? "spawned" : "despawned"));
			}
		}
		if(TimeMaster.instance)
		{
			var clock = TimeMaster.instance.timeDisplay;
			// Hour and minute are padded to two digits, so hour 7 and minute 5 print as 07:05.
			output.WriteLine("time: day " + clock.day + ", " + clock.hour.ToString("00") + ":" + clock.minute.ToString("00"));
		}
		if(EnvironmentControl.instance)
		{
			var ambient = RenderSettings.ambientLight;
			// The ambient colour is printed as a Vector3 of r, g and b, leaving out alpha.
			output.WriteLine("sun height: " + Mathf.RoundToInt(EnvironmentControl.instance.sun.angleFromHorizon) + "°, ambient light: " + new Vector3(ambient.r, ambient.g, ambient.b));
		}
		foreach(var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
			output.WriteLine("sound " + source.name + ": " + source.clip.name + ", volume " + (source.volume * AudioListener.volume).ToString("0.##", CultureInfo.InvariantCulture));
		foreach(var shot in AudioSource.oneShots) output.WriteLine("sound " + shot + ", once");
		// One-shot sounds are cleared after listing, so each report shows only those played since
		// the previous report.
		AudioSource.oneShots.Clear();
		RaycastHit hit;
		// Names the interactable collider straight ahead of the main camera within the player's
		// reach.
		if(PlayerWorldInteraction.instance && Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, PlayerWorldInteraction.instance.reach, LayerMaskMaster.GetMask(LayerMaskType.Interactable)))
			output.WriteLine("looking at: " + hit.collider.name);
		if(Player.instance && Camera.main)
		{
			// Only the first light found that casts shadows is reported.
			var shadows = UnityEngine.Object.FindObjectsOfType<Light>().FirstOrDefault(l => l.shadows != LightShadows.None);
			var shafts = Camera.main.GetComponent<SunShafts>();
			output.WriteLine("view: " + Camera.main.name + (shadows ? ", shadows from " + shadows.name + " at " + shadows.shadowStrength.ToString("0.##", CultureInfo.InvariantCulture) : "")
				+ (shafts ? ", sun shafts " + shafts.sunShaftIntensity.ToString("0.##", CultureInfo.InvariantCulture) : "") + ", props culled beyond " + Camera.main.layerCullDistances[0]
				+ ", foliage wind " + FoliageWind.windVector + ", " + Application.targetFrameRate + " fps cap");
		}
		Scenes.DescribeSea(output);
		foreach(var placed in UnityEngine.Object.FindObjectsOfType<Savable>()) output.WriteLine("placed " + placed.name + " at " + placed.transform.position);
		foreach(var ai in UnityEngine.Object.FindObjectsOfType<AIMovement>())
		{
			// For each creature, death overrides movement. Otherwise the creature is running,
			// walking or standing, followed by its target when it has one.
			var target = ai.GetComponent<AITarget>().target;
			output.WriteLine("creature " + ai.name + " at " + ai.transform.position + ", facing " + Mathf.RoundToInt(ai.transform.eulerAngles.y) + "°, "
				+ (ai.GetComponent<GameUnit>().isDead ? "dead" : (ai.isMoving ? ai.moveType == MovementType.Run ? "running" : "walking" : "standing") + (target ? ", after " + target.name : "")));
		}
		if(Player.instance)
		{
			output.WriteLine("player at " + Player.instance.transform.position + ", facing " + Mathf.RoundToInt(Player.instance.transform.eulerAngles.y) + "°" + (Player.instance.GetComponent<PlayerSwim>().inWater ? ", swimming" : "")
				+ ", steps heard within " + Player.instance.GetComponent<PlayerFootsteps>().hearDistance + " m");
			var stats = Player.instance.GetComponent<UnitStats>();
			// Stats print with at most one decimal place in the invariant culture.
			foreach(var stat in new[] { UnitStat.Health, UnitStat.Food, UnitStat.CombatStamina, UnitStat.Strength })
				output.WriteLine("player " + stat + ": " + stats.GetStat(stat).ToString("0.#", CultureInfo.InvariantCulture));
		}
	}

	// The thing of that name nearest the eye, as the player would see it: where it stands and faces and
	// what holds it, whether it is drawn, its material (colour, glow, texture), light, mesh and particles,
	// a GUI element's colours, and how its body moves.
	void Look(string name)
	{
		// Counts every active object with this name, then keeps the one closest to the main
		// camera, or to the world origin when there is no main camera.
		var all = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
		var eye = Camera.main ? Camera.main.transform.position : Vector3.zero;
		var thing = all.OrderBy(t => Vector3.Distance(t.position, eye)).FirstOrDefault();
		if(thing == null) { output.WriteLine("nothing named " + name); return; }
		string line = name + " (" + all.Count + " in all) at " + thing.position + ", facing " + Mathf.RoundToInt(thing.eulerAngles.y) + "°" + (thing.parent ? ", in " + thing.parent.name : ", on its own");
		// Each following part is appended only when that component exists, so the line lists only
		// what the object has.
		var renderer = thing.renderer;
		if(renderer) line += renderer.enabled ? ", drawn" : ", hidden";
		var material = renderer ? renderer.sharedMaterial : null;
		if(material) line += ", material " + material.name + " in queue " + material.renderQueue + (material.HasProperty("_Color") ? ", colour " + material.color : "")
			+ (material.HasProperty("_EmissionPower") ? ", glowing " + material.GetFloat("_EmissionPower").ToString("0.##", CultureInfo.InvariantCulture) : "");
		if(thing.light) line += ", light " + thing.light.intensity.ToString("0.##", CultureInfo.InvariantCulture);
		var texture = material ? material.mainTexture as Texture2D : null;
		// The colour count is the number of distinct pixel values. A 2x2 texture with one red
		// pixel and three white ones reports 2 colours.
		if(texture) line += ", texture " + texture.width + "x" + texture.height + " in " + texture.GetPixels().Distinct().Count() + " colours";
		var filter = thing.GetComponent<MeshFilter>();
		if(filter && filter.sharedMesh) line += ", mesh of " + filter.sharedMesh.vertexCount + " vertices, " + filter.sharedMesh.tangents.Length + " tangents";
		// Particles are searched on the object and its children, so an effect held under a child
		// still shows.
		var particles = thing.GetComponentInChildren<ParticleSystem>();
		if(particles) line += ", particles " + particles.startColor + (particles.isPlaying ? " playing" : "");
		if(thing.rigidbody) line += ", speed " + thing.rigidbody.velocity.magnitude.ToString("0.0", CultureInfo.InvariantCulture) + ", drag " + thing.rigidbody.drag.ToString("0.##", CultureInfo.InvariantCulture);
		var gui = thing.GetComponent<GUIObject>();
		if(gui) line += ", backdrop " + gui.appearance.textureColor + ", text " + gui.text.textStyle.normal.textColor;
		var controller = thing.GetComponent<CharacterController>();
		// Collisions are mentioned only when they are turned off.
		if(controller && !controller.detectCollisions) line += ", passes through others";
		output.WriteLine(line);
	}
}
