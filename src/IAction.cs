/// <summary>
/// Something that can be run by a sparker, a quest or another action; o is whatever the caller
/// passes, often null. Returns whether the action succeeded.
/// </summary>
public interface IAction
{
	bool DoAction(object o);
}
