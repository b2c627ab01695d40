// Stand-in for UnityEngine.Font: a named font asset. Nothing is rendered.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}
}
