/*
 * Sliding window that uses only behavior inherited from SaltSideWindow, such as open-button
 * toggling.
 */
using UnityEngine;

public class PauseMenuGUI : SaltSideWindow
{

}
