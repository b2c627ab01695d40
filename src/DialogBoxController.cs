using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's uGUI dialog: a text with an okay and a cancel button. The okay button's
/// listeners are set by the caller; each opening starts from none, and any answer closes it.
/// </summary>
public class DialogBoxController : MonoBehaviour
{
	public Text dialogText;
	public Button okayButton;
	public Button cancelButton;
	public GameObject dialogPanel;

	/// <summary>
	/// Opens the okay-and-cancel dialog. Listeners added to okayButton after this run on okay.
	/// </summary>
	public void EnableDialog()
	{
		okayButton.onClick.RemoveAllListeners();
		okayButton.onClick.AddListener(DisableDialog);
		if(cancelButton)
		{
			cancelButton.gameObject.SetActive(true);
			cancelButton.onClick.RemoveAllListeners();
			cancelButton.onClick.AddListener(DisableDialog);
		}
		Panel.SetActive(true);
	}

	/// <summary>
	/// Shows a message with only the okay button.
	/// </summary>
	public void Enable1ButtonDialog(string message)
	{
		EnableDialog();
		dialogText.text = message;
		if(cancelButton)
		{
			cancelButton.gameObject.SetActive(false);
		}
	}

	public void DisableDialog()
	{
		Panel.SetActive(false);
	}

	GameObject Panel
	{
		get { return dialogPanel ? dialogPanel : gameObject; }
	}
}
