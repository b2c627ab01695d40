/*
 * Keeps the single game clock as a TimeObject counting seconds, advances it each frame from real
 * frame time, and publishes the frame's change as deltaTime. Waits queued through waitForTime are
 * added in one jump at the next advance. Because it runs in edit mode, outside play it rebuilds
 * the clock from its TimeDisplay's fields instead of advancing. In both modes it then refreshes
 * that display. The clock is saved and loaded through PlayerPrefs as whole-second components.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TimeMaster : MonoBehaviour, ISavable {

    public static int yearLength = 365;

    /// <summary>
    /// Returns a new object holding only primaryTime, with subSecond starting at 0.
    /// </summary>
    public static TimeObject GetTime()
    {
        return new TimeObject(instance.time.primaryTime);
    }
    public static double primaryTime {
        get {
            return instance.time.primaryTime;
        }
    }
    public static double seconds
    {
        get
        {
            return instance.time.primaryTime;
        }
    }
    /// <summary>
    /// Clock change over the last frame, including queued waits; negative when time runs in
    /// reverse.
    /// </summary>
    public static TimeObject deltaTime {
        get {
            return _deltaTime;
        }
    }
    static TimeObject _deltaTime = new TimeObject(0.0);

    public TimeDisplay timeDisplay;
    public TimeObject time = new TimeObject();
    public static TimeMaster instance;
    public float realMinutesPerDay = 1;
    public float timeSpeedMultiplier = 1;
    public bool pauseTime;
    public bool reverseTime;

    [System.NonSerialized]
    public WaitMaster waitMaster;

    double waitTime;

    public static TimeMaster GetInstance() {
        return instance;
    }

    /// <summary>
    /// Durations accumulate until ProgressTime applies them, so several calls in one frame add up.
    /// </summary>
    public void waitForTime(double duration) {
        waitTime += duration;
    }

    public void waitForTime(float duration) {
        waitForTime((double) duration);
    }

    public void waitForTime(int duration) {
        waitForTime((double) duration);
    }

    public void waitForTime(TimeObject duration) {
        waitForTime(duration.primaryTime);
    }

    /// <summary>
    /// Only whole-second components are written; subSecond is not stored, so a loaded clock starts
    /// on a whole second.
    /// </summary>
    public void OnSave(string prefix) {
        string pTime = prefix + "TimeMaster";
        PlayerPrefs.SetInt(pTime + "Second", time.getSecond());
        PlayerPrefs.SetInt(pTime + "Minute", time.getMinute());
        PlayerPrefs.SetInt(pTime + "Hour", time.getHour());
        PlayerPrefs.SetInt(pTime + "Day", time.getDay());
        PlayerPrefs.SetInt(pTime + "Year", time.getYear());
    }

    public void OnLoad(string prefix) {
        string pTime = prefix + "TimeMaster";
        // Without a saved Second key the current clock is kept.
        if (PlayerPrefs.HasKey(pTime + "Second")) {
            int s = PlayerPrefs.GetInt(pTime + "Second");
            int m = PlayerPrefs.GetInt(pTime + "Minute");
            int h = PlayerPrefs.GetInt(pTime + "Hour");
            int d = PlayerPrefs.GetInt(pTime + "Day");
            int y = PlayerPrefs.GetInt(pTime + "Year");
            time = new TimeObject(y, d, h, m, s);
        }
    }

    public void OnDeleteSave(string prefix) {
        string pTime = prefix + "TimeMaster";
        PlayerPrefs.DeleteKey(pTime + "Second");
        PlayerPrefs.DeleteKey(pTime + "Minute");
        PlayerPrefs.DeleteKey(pTime + "Hour");
        PlayerPrefs.DeleteKey(pTime + "Day");
        PlayerPrefs.DeleteKey(pTime + "Year");
    }

    
    void Awake() {
        instance = this;
        SaveMaster.RegisterSavable(this);
        waitMaster = gameObject.GetComponent<WaitMaster>();
    }

	void Start () {
        // Guarantees a TimeDisplay, since Update refreshes it every frame.
        if (!gameObject.GetComponent<TimeDisplay>()) {
            gameObject.AddComponent("TimeDisplay");
        }
        timeDisplay = gameObject.GetComponent<TimeDisplay>();       
	}
	
	void Update () {
        TimeObject lastTime = new TimeObject(time.primaryTime);
        if (Application.isEditor && !Application.isPlaying) {
            // The instance is assigned first because UpdateTime's addYears does nothing without
            // it.
            instance = this;
            UpdateTime();
        }
        // Kept at 0.01 or more so the rate in ProgressTime never divides by zero or turns
        // negative.
        if (realMinutesPerDay < 0.01f) {
            realMinutesPerDay = 0.01f;
        }
        if (!pauseTime && Application.isPlaying) {
            ProgressTime();
        }
        timeDisplay.updateTime();
        _deltaTime = new TimeObject(time.primaryTime - lastTime.primaryTime);
    }

    void ProgressTime() {
        // Queued waits go straight into primaryTime, bypassing the sub-second carry.
        time.primaryTime += waitTime;
        waitTime = 0;
        if (!reverseTime) {

            // 1440 is minutes per day, so a game day passes in realMinutesPerDay real minutes: 1
            // gives 1440 game seconds per real second and 2 gives 720, before timeSpeedMultiplier
            // applies.
            time.addSubSeconds(1440/realMinutesPerDay * timeSpeedMultiplier * Time.deltaTime);
        }
        else {

            time.addSubSeconds(-1 * (1440/realMinutesPerDay) * timeSpeedMultiplier * Time.deltaTime);
        }
    }

    void UpdateTime() {
        time.primaryTime = 0;
        time.addSeconds(timeDisplay.second);
        time.addMinutes(timeDisplay.minute);
        time.addHours(timeDisplay.hour);
        time.addDays(timeDisplay.day);
        time.addYears(timeDisplay.year);
    }
}
