/*
 * Slides menu pages in and out through Animator triggers, keeping at most one page open.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    GameObject lastWindow;

	public void OpenNewGameWindow()
	{
        gameObject.GetComponent<Animator>().SetTrigger("PageMoveIn");
    }

    /// <summary>
    /// Opening the page that is already open moves it out and leaves none open; opening another
    /// page moves the previous one out first.
    /// </summary>
    public void OpenThisWindow( GameObject window)
    {
        if(lastWindow == window)
        {
            window.GetComponent<Animator>().SetTrigger("PageMoveOut");
            lastWindow = null;
        } else
        {
            if (lastWindow != null)
            {
                lastWindow.GetComponent<Animator>().SetTrigger("PageMoveOut");
            }
            window.GetComponent<Animator>().SetTrigger("PageMoveIn");
            lastWindow = window;
        }
        
    }

}
