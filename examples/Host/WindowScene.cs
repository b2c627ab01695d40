using System.Linq;
using UnityEngine;

// Beside the pause menu: a window that shows while the cursor is free, until the mouse locks again or
// Escape or its Resume button closes it, and the HUD (the bars and the seed) that ToggleHUD hides and
// shows; the inventory keeps it shown. The help text is no part of it, so the trial-bounds notice stays.
public static partial class Scenes
{
	static void BuildCursorWindowAndHUD()
	{
		var cursor = Make<EscapableGUIWindow>("Cursor Window");
		cursor.appearance.draw = false;
		cursor.gameObject.AddComponent<TieGUIWindowToMouselock>();
		OldText("Cursor Text", cursor.transform, "Cursor free: click an item to use it", new Rect(440, 20, 400, 30));
		OldButton<GUIButton>("Resume", cursor.transform, "Resume", new Rect(850, 20, 80, 30)).gameObject.AddComponent<CloseParentWindowButtonAction>();

		var hud = Make<ToggleHUD>("HUD");
		hud.hudElements = new[] { "Health Bar", "Combat Stamina Bar", "Food Bar", "Special Food Bar", "Seed" }.Select(name => _made.Find(g => g.name == name).GetComponent<GUIObject>()).ToArray();
		hud.showWhenShown = _made.Find(g => g.name == "Inventory Window").GetComponent<GUIObject>();
	}
}
