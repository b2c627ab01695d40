using UnityEngine;

// Beside the pause menu: a window that shows while the cursor is free, until the mouse locks again or
// Escape or its Resume button closes it, and the HUD (help text and seed) that ToggleHUD hides and shows; the
// inventory keeps it shown.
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
		hud.hudElements = new[] { _made.Find(g => g.name == "Help Text").GetComponent<GUIObject>(), _made.Find(g => g.name == "Seed").GetComponent<GUIObject>() };
		hud.showWhenShown = _made.Find(g => g.name == "Inventory Window").GetComponent<GUIObject>();
	}
}
