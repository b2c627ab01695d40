/// <summary>
/// What the new-game window hands to SaveMaster.AddSave.
/// </summary>
public class NewSaveParams
{
	public string name = "";
	public string seedString = "";
	public int seed;
	public bool hardcore;
}
