/*
 * A save point. Interacting toggles the options window, which is set up with a Save button, a Rest
 * button and an hours field capped at maxRestHours. Rest hands the chosen hours to the wait system
 * and shows a message when the wait ends. The virtual helpers let subclasses add behaviour at each
 * stage.
 */
using UnityEngine;

public class SaveAndRest : MonoBehaviour
{
    public int hoursToRest = 5;
    public float restSpeed = 10.0f;
    public int maxRestHours = 12;
    public int defaultRestHours = 5;

    public void OnInteract()
    {

		if (OptionsWindow.instance.isOpen)
		{
			OptionsWindow.CloseWindow();
		}
		else
		{
	        OptionsWindow.InitButton1("Save", OnSaveButtonPressed);
			OptionsWindow.InitButton2("Rest", OnRestButtonPressed);
			OptionsWindow.InitLabelText("Hours to Rest");
			OptionsWindow.instance.maxNumber = maxRestHours;
			OptionsWindow.InitNumberText(defaultRestHours);
	        OptionsWindow.instance.textNumber = defaultRestHours;

	        OptionsWindow.OpenWindow();

	        // Called only when the window opens, not when it closes.
	        onInteractHelper();
		}
    }
    
    public virtual void onInteractHelper()
    {
    }
    
    public virtual void OnRestButtonPressedHelper()
    {
    }

    public virtual void OnSaveButtonPressedHelper()
    {
    }
    
    public virtual void OnRestEndHelper()
    {
    }
    
    private void OnSaveButtonPressed()
    {
        SaveMaster.Save();
        OnSaveButtonPressedHelper();
    }
    
    private void OnRestButtonPressed()
    {
        TimeMaster.instance.waitMaster.waitEnd += OnRestEnd;
        // Stored so that OnRestEnd reports the same number, for example "5 hours later...".
        hoursToRest = OptionsWindow.instance.textNumber;
        TimeMaster.instance.waitMaster.Wait(new TimeObject(0,0,hoursToRest,0,0),restSpeed);
        
        OptionsWindow.CloseWindow();
        MouseMaster.LockMouse();
        
        OnRestButtonPressedHelper();

    }
    
    private void OnRestEnd()
    {
        // Unsubscribed each time so that a later rest does not trigger this handler twice.
        TimeMaster.instance.waitMaster.waitEnd -= OnRestEnd;
        GUIMaster.ShowInfoText(hoursToRest + " hours later...");
        
        OnRestEndHelper();
    }
}
