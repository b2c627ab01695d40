// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components and messages, and the Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfRaw = true;
		[NonSerialized] internal bool dontDestroyOnLoad;
		[NonSerialized] Transform _transform;

		public int layer;
		/// <summary>
		/// Any string is taken as a tag, since there is no list of defined tags, unlike Unity,
		/// which throws when an undefined tag is set.
		/// </summary>
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Engine.Register(this);
			foreach(var t in components) AddComponent(t);
		}

		internal GameObject(string name, bool forClone)
		{
			this.name = name;
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			components.Add(c);
			if(c is Transform t) _transform = t;
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfRaw; } }
		public bool activeInHierarchy
		{
			get
			{
				if(destroyed || !activeSelfRaw) return false;
				var p = _transform != null ? _transform.parent : null;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if(activeSelfRaw == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfRaw = value;
			if(wasActive != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			var type = Engine.FindType(className);
			if(type == null) { Debug.LogError("AddComponent: the class '" + className + "' was not found."); return null; }
			return AddComponent(type);
		}
		public Component AddComponent(Type type)
		{
			foreach(RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach(var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if(r != null && GetComponent(r) == null) AddComponent(r);
			var c = (Component)Activator.CreateInstance(type, true);
			Serialization.ApplyDefaults(c);
			Attach(c);
			if(activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		internal IEnumerable<Component> live { get { return components.Where(c => !c.destroyed); } }

		public Component GetComponent(Type type) { return live.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return live.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() { return live.OfType<T>().FirstOrDefault(); }
		public Component[] GetComponents(Type type) { return live.Where(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return live.OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if(!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach(var child in _transform.children.ToArray())
				foreach(var g in child.gameObject.SelfAndDescendants(includeInactive)) yield return g;
		}

		internal IEnumerable<GameObject> SelfAndAncestors()
		{
			for(var t = _transform; t != null; t = t.parent) yield return t.gameObject;
		}

		public Component GetComponentInChildren(Type type) { return SelfAndDescendants(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
		public T GetComponentInChildren<T>() { return SelfAndDescendants(false).SelectMany(g => g.GetComponents<T>()).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
		public Component GetComponentInParent(Type type) { return SelfAndAncestors().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
		public T GetComponentInParent<T>() { return SelfAndAncestors().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return SelfAndAncestors().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(new[] { this }, methodName, value, options); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.Send(SelfAndAncestors().ToArray(), methodName, value, options); }
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(SelfAndDescendants(false).ToArray(), methodName, value, options); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name)
		{
			if(name.Contains("/"))
			{
				var parts = name.Trim('/').Split('/');
				var root = Engine.AllGameObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
				if(root == null) return null;
				var t = root.transform.Find(string.Join("/", parts.Skip(1)));
				return parts.Length == 1 ? root : (t != null && t.gameObject.activeInHierarchy ? t.gameObject : null);
			}
			return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined just matches nothing here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
