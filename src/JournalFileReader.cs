using UnityEngine;
using System.IO;

public class JournalFileReader : MonoBehaviour 
{
    public static string[] GetJournal(string fileName)
    {
        // Reads from a text folder under Application.dataPath; a missing file throws.
        StreamReader sr = new StreamReader(Application.dataPath + "/text/" + fileName);
        string journal = sr.ReadToEnd();
        sr.Close();

        // Empty pages are kept, so text ending in <endpage> yields a trailing empty page.
        string[] pages = journal.Split(new string[] { "<endpage>" }, System.StringSplitOptions.None);

        return pages;
    }

    public static string[] GetPages(TextAsset t)
    {
        string[] output = t.text.Split(new string[] { "<endpage>" }, System.StringSplitOptions.None);
        return output;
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
