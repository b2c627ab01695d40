/*
 * Polls the player's grid cell every five seconds. Once the player is outside the allowed square,
 * it shows a help notice. The notice stays while the player remains outside and is removed after
 * they return. Adding and removing use the same key, so each notice is paired with its removal.
 */
using UnityEngine;
using System.Collections;

public class TrialBoundsNotice : MonoBehaviour {

    /// <summary>
    /// In grid cells per axis, so the allowed area is a square around the origin.
    /// </summary>
    public int radius = 2;

    private string notice = "Thanks for playing Salt! If you have enjoyed this game, please support its development \n" +
        "by purchasing the full version. You will be able to continue right where you left off\n" +
        "in the trial, and you will unlock:\n" +
        "- The full ocean filled with islands.\n" +
        "- More island types containing new dangers and treasures.\n" +
        "- Custom world seed selection.\n" +
        "- Hardcore mode.\n" +
        "- Frequent updates with new content and features.\n";

	// Use this for initialization
	void Start () {
        StartCoroutine(checkDistCoroutine());
	}

    IEnumerator checkDistCoroutine()
    {
        while(true)
        {
            if(isOutsideBounds)
            {
                HelpText.instance.AddHelpText("outsideTrialBounds", notice);
                // Guarantees the notice stays up for at least five seconds.
                yield return new WaitForSeconds(5.0f);
                while(isOutsideBounds)
                {
                    yield return new WaitForSeconds(5.0f);
                }
                HelpText.instance.RemoveHelpText("outsideTrialBounds");
            }

            // After removal, another wait comes before the next check.
            yield return new WaitForSeconds(5.0f);
        }
    }

    private bool isOutsideBounds
    {
        get
        {
            GridPosition playerLoc = IslandPlacement.instance.GetPlayerGridLoc();
            // Example: with radius 2, cell (3,0) is outside, while (2,-2) is inside because the
            // test is strict.
            if(Mathf.Abs(playerLoc.x) > radius || Mathf.Abs(playerLoc.y) > radius)
            {
                return true;
            } else
            {
                return false;
            }
        }
    }
}
