/*
 * Results a behaviour-tree node can report; Invalid is zero, the default value.
 */
namespace BTree
{
	public enum BTStatus
	{
		Invalid,
		Success,
		Failure,
		Running
	}
}
