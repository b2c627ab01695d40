using UnityEngine;

// checks to see if a saved list contains a certain value
public class SavedIntFromListCondition : Condition {
  public string key; 		// unique system id of the saved list
  public int val;				// value in list to check
  public bool not;		// inverts the result if true

  public override bool OnCheckCondition(object o) {
    int result = SaveFlags.instance.ListContainsInt(key, val) ? 1 : 0;
    // XOR with not flips the membership result, so not=true passes only when the value is absent.
    result = not ^ (result == 1) ? 1 : 0;
    return result == 1;
  }
}
