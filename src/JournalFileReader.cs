/*
 * Splits journal text into pages at each "<endpage>" marker, read either from a file in the data
 * folder's text directory or from a TextAsset.
 */
using UnityEngine;
using System.IO;

public class JournalFileReader : MonoBehaviour 
{
    public static string[] GetJournal(string fileName)
    {
        StreamReader sr = new StreamReader(Application.dataPath + "/text/" + fileName);
        string journal = sr.ReadToEnd();
        sr.Close();

        // StringSplitOptions.None keeps empty pages, so text ending in the marker yields a
        // trailing empty string.
        return journal.Split(new string[] { "<endpage>" }, System.StringSplitOptions.None);
    }

    public static string[] GetPages(TextAsset textAsset)
    {
        return textAsset.text.Split(new string[] { "<endpage>" }, System.StringSplitOptions.None);
    }
}

public class JournalText
{
    public JournalPage[] pages;
}

public class JournalPage
{
    public string[] lines;
}
