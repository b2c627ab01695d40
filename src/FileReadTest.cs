/*
 * At start, hands the inspector-set file name to the journal reader.
 */
using UnityEngine;

public class FileReadTest : MonoBehaviour {
	public string fileName = "test.txt";
	
	void Start () {
		JournalFileReader.GetJournal(fileName);
	}
}
