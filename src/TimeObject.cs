/*
 * Represents a point or span of game time as seconds in primaryTime, plus a float subSecond that
 * gathers fractions until they carry into whole seconds. Getters break primaryTime into second,
 * minute, hour, day-of-year and year, using TimeMaster.yearLength days per year. The add methods
 * convert larger units back to seconds. Save, Load and DeleteSave keep the components under
 * lowercase PlayerPrefs keys built from a prefix.
 */
using UnityEngine;

[System.Serializable()]
[ExecuteInEditMode()]
public class TimeObject
{
    public double primaryTime;
    public float subSecond;

    /// <summary>
    /// True when the first time is at or after the second; subSecond is ignored.
    /// </summary>
    public static bool CompareTimes(TimeObject time1, TimeObject time2) {
        if (time1.primaryTime >= time2.primaryTime) {
            return true;
        }
        return false;
    }

    public TimeObject() {
        primaryTime = 0;
        subSecond = 0;
    }

    public TimeObject(int y, int d, int h, int m, int s, float ss) {
        // Years are cast to long before multiplying so large year counts don't overflow int; the
        // other terms become long through their L factors.
        primaryTime = (long)y * TimeMaster.yearLength * 24L * 60L * 60L + d * 24L * 60L * 60L + h * 60L * 60L + m * 60L + s;
        subSecond = ss;
    }

    public TimeObject(int y, int d, int h, int m, int s) {
        primaryTime = (long)y * TimeMaster.yearLength * 24L * 60L * 60L + d * 24L * 60L * 60L + h * 60L * 60L + m * 60L + s;
        subSecond = 0;
    }

    /// <summary>
    /// Single-value constructors leave subSecond at its default of 0.
    /// </summary>
    public TimeObject(long p) {
        primaryTime = p;
    }

    public TimeObject(double p) {
        primaryTime = p;
    }

    public TimeObject(int p) {
        primaryTime = p;
    }

    public TimeObject(long p, float ss) {
        primaryTime = p;
        subSecond = ss;
    }

    public TimeObject(int p, float ss) {
        primaryTime = p;
        subSecond = ss;
    }

    public TimeObject(double p, float ss) {
        primaryTime = p;
        subSecond = ss;
    }

    public float getSubSecond()
    {
        return subSecond;
    }

    /// <summary>
    /// Components use floating division, then truncate: 3725 seconds gives hour 1, minute 2
    /// (3725/60 = 62.08, mod 60 = 2.08) and second 5. A negative primaryTime gives negative
    /// components, since % keeps the dividend's sign.
    /// </summary>
    public int getSecond()
    {
        return (int)(primaryTime % 60);
    }

    public int getMinute()
    {
        return (int)((primaryTime / 60) % 60);
    }

    public int getHour()
    {
        return (int)((primaryTime / 60 / 60) % 24);
    }

    public int getDay()
    {
        return (int)((primaryTime / 60 / 60 / 24) % (TimeMaster.yearLength));
    }

    public int getYear()
    {
        return (int)(primaryTime / 60 / 60 / 24 / (TimeMaster.yearLength));
    }

    /// <summary>
    /// Whole seconds carry out once the total reaches ±1: 0.7 + 0.5 = 1.2 adds 1 second and keeps
    /// 0.2; -0.8 - 0.5 = -1.3 removes 1 and keeps -0.3.
    /// </summary>
    public void addSubSeconds(float s)
    {
        subSecond += s;
        if (subSecond >= 1)
        {
            addSeconds((int)(subSecond));
            subSecond = subSecond % 1;
        }
        else if (subSecond <= -1)
        {
            addSeconds((int)(subSecond));
            subSecond = subSecond % 1;
        }
    }

    public void addSeconds(int s)
    {
        primaryTime += s;
    }

    public void addMinutes(int m)
    {
        primaryTime += m * 60L;
    }

    public void addHours(int h)
    {
        primaryTime += h * 60L * 60L;
    }

    public void addDays(int d)
    {
        primaryTime += d * 60L * 60L * 24L;
    }

    public void addYears(int y)
    {
        // Changes nothing when no time master instance exists, which also makes Load drop the
        // saved year.
        if (!TimeMaster.instance)
        {
            return;
        }
        primaryTime += y * 60L * 60L * 24L * (TimeMaster.yearLength);
    }

    public void Save(string prefix) {
        PlayerPrefs.SetInt(prefix + "year", getYear());
        PlayerPrefs.SetInt(prefix + "day", getDay());
        PlayerPrefs.SetInt(prefix + "hour", getHour());
        PlayerPrefs.SetInt(prefix + "minute", getMinute());
        PlayerPrefs.SetInt(prefix + "second", getSecond());
        PlayerPrefs.SetFloat(prefix + "subSecond", getSubSecond());
    }

    public void Load(string prefix) {
        if (PlayerPrefs.HasKey(prefix + "year")) {
            // Rebuilds from zero; runs only when a saved year key exists.
            primaryTime = 0;
            addYears((PlayerPrefs.GetInt(prefix + "year")));
            addDays((PlayerPrefs.GetInt(prefix + "day")));
            addHours((PlayerPrefs.GetInt(prefix + "hour")));
            addMinutes((PlayerPrefs.GetInt(prefix + "minute")));
            addSeconds((PlayerPrefs.GetInt(prefix + "second")));
            subSecond = (PlayerPrefs.GetFloat(prefix + "subSecond"));
        }
    }

    public void DeleteSave(string prefix) {
        PlayerPrefs.DeleteKey(prefix + "year");
        PlayerPrefs.DeleteKey(prefix + "day");
        PlayerPrefs.DeleteKey(prefix + "hour");
        PlayerPrefs.DeleteKey(prefix + "minute");
        PlayerPrefs.DeleteKey(prefix + "second");
        PlayerPrefs.DeleteKey(prefix + "subSecond");
    }
}
