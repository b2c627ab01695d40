/*
 * Holds the game clock broken into second, minute, hour, day and year fields that the inspector
 * can show and edit. During play, updateTime copies them from the time master's clock; in edit
 * mode, the master reads them back to set its clock.
 */
using UnityEngine;

public class TimeDisplay : MonoBehaviour {

    [Range(0, 59)]
    public int second;
    [Range(0, 59)]
    public int minute;
    [Range(0, 23)]
    public int hour;
    public int day;
    public int year;
    public TimeObject toDisplay;
    public bool update = true;

    public long getTime() {
        // Recombines the fields into seconds; a year is yearLength days, so year 1 alone gives
        // 31,536,000 with the default 365.
        return second + minute * 60L + hour * 60L * 60L + day * 60L * 60L * 24L + year * (TimeMaster.yearLength * 24L * 60L * 60L);
    }

    public void updateTime() {
        // Leaves the fields unchanged when no time master exists yet.
        if (!TimeMaster.GetInstance()) {
            return;
        }
        toDisplay = TimeMaster.GetInstance().time;
        second = toDisplay.getSecond();
        minute = toDisplay.getMinute();
        hour = toDisplay.getHour();
        day = toDisplay.getDay();
        year = toDisplay.getYear();
    }
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
