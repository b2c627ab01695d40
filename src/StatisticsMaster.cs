/*
 * Keeps the sails-raised count and stores it in PlayerPrefs; Awake sets the static instance and
 * registers with SaveMaster.
 */
using UnityEngine;

public class StatisticsMaster : MonoBehaviour, ISavable {

    public static StatisticsMaster instance;

    public int sailsRaised = 0;

    public void OnSave(string prefix)
    {
        prefix = prefix + "Stats";
        PlayerPrefs.SetInt(prefix + "SailsRaised", sailsRaised);
    }

    public void OnLoad(string prefix)
    {
        prefix = prefix + "Stats";
        // The key is prefix followed by StatsSailsRaised; a missing key loads as 0.
        sailsRaised = PlayerPrefs.GetInt(prefix + "SailsRaised");
    }

    public void OnDeleteSave(string prefix)
    {
        prefix = prefix + "Stats";
        PlayerPrefs.DeleteKey(prefix + "SailsRaised");
    }

    void Awake()
    {
        instance = this;
        SaveMaster.RegisterSavable(this);
    }
}
