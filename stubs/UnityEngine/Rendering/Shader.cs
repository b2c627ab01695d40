// Stand-in for UnityEngine.Shader: Find gives one shader object per name, PropertyToID a stable id per property name.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly object _lock = new object();
		static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
		static readonly List<string> _names = new List<string>();

		Shader() { }

		// Every shader name is taken to exist in the build.
		public static Shader Find(string name)
		{
			if(string.IsNullOrEmpty(name)) return null;
			lock(_lock)
			{
				Shader s;
				if(!_shaders.TryGetValue(name, out s) || s.destroyed) _shaders[name] = s = new Shader { name = name };
				return s;
			}
		}

		public static int PropertyToID(string name)
		{
			if(name == null) name = "";
			lock(_lock)
			{
				int id;
				if(!_ids.TryGetValue(name, out id)) { id = _names.Count + 1; _ids[name] = id; _names.Add(name); }
				return id;
			}
		}

		internal static string NameOfID(int id)
		{
			lock(_lock) return id >= 1 && id <= _names.Count ? _names[id - 1] : "";
		}

		public bool isSupported { get { return true; } }

		// Geometry (2000), or Transparent (3000) for the transparent and particle shader families.
		public int renderQueue { get { return name.Contains("Transparent") || name.StartsWith("Particles/") ? 3000 : 2000; } }
	}
}
