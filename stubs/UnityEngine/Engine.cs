// Part of the Unity stand-in: the frame loop and the small public entry for the host and the tests
// (register scene builders, load a scene, run frames or seconds of frames, reset between scenes and tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// Seconds of unscaled time that each frame advances.
		public static float frameStep = 0.02f;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Component> _scripts = new List<Component>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string name, float time, float repeat)> _invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<Object> _destroyQueue = new List<Object>();
		static readonly List<(Object obj, float time)> _timedDestroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly List<string> _sceneOrder = new List<string>();
		static string _pendingLevel;
		static float _fixedAccumulator;

		public static bool quitCalled;
		public static readonly List<string> openedURLs = new List<string>();

		public static void RegisterScene(string name, Action builder)
		{
			if(!_scenes.ContainsKey(name)) _sceneOrder.Add(name);
			_scenes[name] = builder;
		}

		public static int SceneIndex(string name) { return _sceneOrder.IndexOf(name); }
		public static string SceneName(int index) { return index >= 0 && index < _sceneOrder.Count ? _sceneOrder[index] : null; }

		internal static void RequestLevel(string name) { _pendingLevel = name; }

		// Loads a scene at once: the objects that are not DontDestroyOnLoad go, the scene's builder runs, OnLevelWasLoaded is sent.
		public static void LoadLevelNow(string name)
		{
			_pendingLevel = null;
			Action builder;
			if(!_scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			// The scene goes inactive as it unloads, so no message reaches it from the objects it destroys.
			foreach(var go in _objects.ToArray())
				if(go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed) go.activeSelfRaw = false;
			foreach(var go in _objects.ToArray())
				if(go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed) DestroyNow(go);
			FlushDestroys();
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			builder();
			foreach(var c in _scripts.ToArray())
				if(!c.destroyed && c.gameObject.activeInHierarchy && Messages.Has(c, "OnLevelWasLoaded"))
					Messages.Call(c, "OnLevelWasLoaded", Application.loadedLevel, true);
		}

		// Destroys everything, including DontDestroyOnLoad objects, and resets time and input.
		public static void Reset()
		{
			foreach(var go in _objects.ToArray()) if(go.transform.parent == null) go.activeSelfRaw = false;
			foreach(var go in _objects.ToArray()) if(go.transform.parent == null && !go.destroyed) DestroyNow(go);
			FlushDestroys();
			_objects.Clear(); _scripts.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroyQueue.Clear(); _timedDestroys.Clear();
			_pendingLevel = null; _fixedAccumulator = 0f;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			RenderSettings.Reset();
			AudioListener.volume = 1f;
			AudioSource.oneShots.Clear();
			AudioListener.pause = false;
			quitCalled = false;
			openedURLs.Clear();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, (int)Math.Ceiling(seconds / frameStep - 1e-4));
			for(int i = 0; i < frames; i++) RunFrame();
		}

		public static void RunFrame()
		{
			Time.BeginFrame(frameStep);
			Input.BeginFrame();
			RunStarts();

			if(Time.fixedDeltaTime > 0f)
			{
				_fixedAccumulator += Time.deltaTime;
				float dt = Time.deltaTime;
				// Every step the accumulator holds runs, with no cap like the one Unity's
				// Time.maximumDeltaTime puts on fixed updates per frame.
				while(_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
				{
					_fixedAccumulator -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Time.fixedTime += Time.fixedDeltaTime;
					CallAll("FixedUpdate");
					ResumeCoroutines(co => co.waitingOn is WaitForFixedUpdate);
					RunStarts();
				}
				Time.deltaTime = dt;
			}

			CallAll("Update");
			RunInvokes();
			ResumeCoroutines(co => co.waitingOn == null && co.yieldFrame < Time.frameCount
				|| co.waitingOn is WaitForSeconds && Time.time >= co.resumeTime
				|| co.waitingOn is Coroutine c && c.done);
			CallAll("LateUpdate");
			GUI.RunPass(() => CallAll("OnGUI"));
			ResumeCoroutines(co => co.waitingOn is WaitForEndOfFrame);

			foreach(var td in _timedDestroys.ToArray())
				if(Time.time >= td.time) { _timedDestroys.Remove(td); QueueDestroy(td.obj); }
			FlushDestroys();
			if(_pendingLevel != null) LoadLevelNow(_pendingLevel);
			Input.EndFrame();
		}

		// ---- objects and their life cycle ----

		internal static void Register(GameObject go) { _objects.Add(go); }
		internal static IEnumerable<GameObject> AllGameObjects() { return _objects.Where(g => !g.destroyed).ToArray(); }

		internal static Type FindType(string name)
		{
			foreach(var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch { continue; }
				var t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if(t != null) return t;
			}
			return null;
		}

		static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

		// Runs Awake once, then OnEnable when enabled.
		internal static void Awaken(Component c)
		{
			if(c.awoken || c.destroyed) return;
			c.awoken = true;
			_scripts.Add(c);
			Messages.TryCall(c, "Awake");
			SyncEnabled(c);
		}

		internal static void UpdateEnabledState(Behaviour b) { SyncEnabled(b); }

		static void SyncEnabled(Component c)
		{
			bool on = c.awoken && !c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy;
			if(on && !c.enabledCalled) { c.enabledCalled = true; Messages.TryCall(c, "OnEnable"); }
			else if(!on && c.enabledCalled) { c.enabledCalled = false; Messages.TryCall(c, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach(var g in go.SelfAndDescendants(true).ToArray())
			{
				if(active && !g.activeInHierarchy) continue;
				foreach(var c in g.components.ToArray())
				{
					if(active && !c.awoken) Awaken(c);
					else SyncEnabled(c);
				}
				if(!active) StopCoroutines(null, co => co.owner.gameObject == g);
			}
		}

		static void RunStarts()
		{
			for(int guard = 0; guard < 100; guard++)
			{
				var pending = _scripts.Where(c => !c.started && !c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy).ToArray();
				if(pending.Length == 0) return;
				foreach(var c in pending)
				{
					if(c.started || c.destroyed) continue;
					c.started = true;
					if(!Messages.Has(c, "Start")) continue;
					var result = Messages.Call(c, "Start", null, false);
					if(result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, "Start");
				}
			}
		}

		static void CallAll(string message)
		{
			foreach(var c in _scripts.ToArray())
			{
				if(!c.started || c.destroyed || !IsEnabled(c) || !c.gameObject.activeInHierarchy) continue;
				if(Messages.Has(c, message)) Messages.Call(c, message, null, false);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if(obj.destroyPending) return;
			obj.destroyPending = true;
			_destroyQueue.Add(obj);
		}

		internal static void ScheduleDestroy(Object obj, float t) { _timedDestroys.Add((obj, Time.time + t)); }

		static void FlushDestroys()
		{
			while(_destroyQueue.Count > 0)
			{
				var obj = _destroyQueue[0];
				_destroyQueue.RemoveAt(0);
				if(!obj.destroyed) DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if(obj.destroyed) return;
			if(obj is GameObject go)
			{
				// The object's own messages come first, as in Unity, while the whole object is still there,
				// its children and transform included.
				foreach(var c in go.components.ToArray()) SendDestroyMessages(c);
				foreach(var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach(var c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if(go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				_objects.Remove(go);
			}
			else if(obj is Transform t)
			{
				DestroyNow(t.gameObject);
			}
			else if(obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void SendDestroyMessages(Component c)
		{
			if(c.destroyed || c.destroyMessagesSent) return;
			c.destroyMessagesSent = true;
			if(c.enabledCalled) { c.enabledCalled = false; Messages.TryCall(c, "OnDisable"); }
			if(c.awoken) Messages.TryCall(c, "OnDestroy");
		}

		static void DestroyComponent(Component c)
		{
			if(c.destroyed) return;
			SendDestroyMessages(c);
			c.destroyed = true;
			_scripts.Remove(c);
			if(c is MonoBehaviour mb) { StopCoroutines(mb, co => true); CancelInvokes(mb, null); }
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if(routine == null) return null;
			if(!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			co.stack.Push(routine);
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while(!co.done)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch(Exception e) { Debug.LogException(e); Finish(co); return; }
				if(!moved)
				{
					co.stack.Pop();
					if(co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				var y = top.Current;
				co.waitingOn = null;
				co.yieldFrame = Time.frameCount;
				if(y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if(y is WaitForSeconds w) { co.waitingOn = w; co.resumeTime = Time.time + w.seconds; }
				else if(y is YieldInstruction yi) co.waitingOn = yi;
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; _coroutines.Remove(co); }

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach(var co in _coroutines.ToArray())
			{
				if(co.done) continue;
				if(co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				if(ready(co)) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach(var co in _coroutines.ToArray())
				if((ReferenceEquals(owner, null) || ReferenceEquals(co.owner, owner)) && match(co)) Finish(co);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat) { _invokes.Add((owner, name, Time.time + time, repeat)); }
		internal static void CancelInvokes(MonoBehaviour owner, string name) { _invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour owner, string name) { return _invokes.Any(i => ReferenceEquals(i.owner, owner) && i.name == name); }

		static void RunInvokes()
		{
			foreach(var inv in _invokes.OrderBy(i => i.time).ToArray())
			{
				if(!_invokes.Contains(inv) || Time.time < inv.time) continue;
				_invokes.Remove(inv);
				if(inv.owner.destroyed) continue;
				if(inv.repeat > 0f) _invokes.Add((inv.owner, inv.name, inv.time + inv.repeat, inv.repeat));
				if(!inv.owner.gameObject.activeInHierarchy) continue;
				if(!Messages.Has(inv.owner, inv.name)) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called."); continue; }
				Messages.Call(inv.owner, inv.name, null, false);
			}
		}
	}
}
