/// <summary>
/// Something that SaveMaster saves and loads. The prefix is unique to the current save, so keys
/// written under it belong to that save alone.
/// </summary>
public interface ISavable
{
	void OnSave(string prefix);
	void OnLoad(string prefix);
	void OnDeleteSave(string prefix);
}
