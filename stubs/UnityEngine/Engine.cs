// Stand-in for Unity's player loop, stepped by the console host: frames of 1/60 s running Start,
// Update, invokes and coroutines, LateUpdate, the frame's audio, then pending Destroys. A script's
// exception is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60f;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static readonly List<Object> pendingDestroy = new List<Object> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static bool loading;
		internal static string pendingLevel;

		/// <summary>Seconds of frames run so far.</summary>
		public static float time { get; private set; }

		/// <summary>Set by the host: builds the named scene (Application.LoadLevel asks for it).</summary>
		public static Action<string> sceneBuilder;

		/// <summary>Ends the current scene and builds the named one, whose objects wake when it is built.</summary>
		public static void LoadScene (string name)
		{
			Clear ();
			loading = true;
			try { sceneBuilder (name); } finally { loading = false; }
			foreach (var go in roots.ToArray ()) if (go.activeInHierarchy) AwakeTree (go);
		}

		/// <summary>Destroys every object of the scene now.</summary>
		public static void Clear ()
		{
			foreach (var go in roots.ToArray ()) DestroyNow (go);
			roots.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			pendingDestroy.Clear ();
			pendingLevel = null;
		}

		/// <summary>Every object of the scene, parents before their children.</summary>
		public static IEnumerable<GameObject> Objects ()
		{
			var stack = new Stack<GameObject> (roots.AsEnumerable ().Reverse ());
			while (stack.Count > 0) {
				var go = stack.Pop ();
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push (go.transform.children [i].gameObject);
			}
		}

		static List<MonoBehaviour> Running ()
		{
			return Objects ().Where (go => go.activeInHierarchy)
				.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Live (MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

		public static void Frame ()
		{
			time += frameTime;
			var running = Running ();
			foreach (var mb in running)
				if (!mb.started && Live (mb)) { mb.started = true; Call (mb, "Start"); }
			foreach (var mb in running)
				if (mb.started && Live (mb)) Call (mb, "Update");
			foreach (var inv in invokes.Where (i => i.time <= time + 1e-4f).ToList ()) {
				invokes.Remove (inv);
				if (inv.target && inv.target.gameObject.activeInHierarchy) Call (inv.target, inv.method);
			}
			foreach (var c in coroutines.ToList ()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove (c); continue; }
				StepCoroutine (c);
				if (c.done) coroutines.Remove (c);
			}
			foreach (var mb in Running ())
				if (mb.started && Live (mb)) Call (mb, "LateUpdate");
			AudioSource.MixFrame ();
			foreach (var obj in pendingDestroy.ToList ()) DestroyNow (obj);
			pendingDestroy.Clear ();
			Input.EndFrame ();
			if (pendingLevel != null) LoadScene (pendingLevel);
		}

		/// <summary>Sends OnApplicationPause to every running script, as the app is paused or resumed.</summary>
		public static void Pause (bool paused)
		{
			foreach (var mb in Running ()) if (mb.enabled) Call (mb, "OnApplicationPause", paused);
		}

		internal static void Awake (MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call (mb, "Awake");
			// Unity sends OnApplicationPause(false) right after Awake as an object starts.
			Call (mb, "OnApplicationPause", false);
		}

		internal static void AwakeTree (GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour> ().ToList ()) Awake (mb);
			foreach (var child in go.transform.children.ToList ()) AwakeTree (child.gameObject);
		}

		static MethodInfo Find (Type type, string name, int argCount)
		{
			if (methods.TryGetValue ((type, name + argCount), out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == name && (m.GetParameters ().Length == argCount || m.GetParameters ().Length == 0))
					.OrderByDescending (m => m.GetParameters ().Length).FirstOrDefault ();
			return methods [(type, name + argCount)] = found;
		}

		/// <summary>Calls a script's method by name, with the arguments or none; an exception is logged.</summary>
		internal static void Call (MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find (mb.GetType (), name, args.Length);
			if (m == null) return;
			try {
				m.Invoke (mb, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		internal static void AddInvoke (MonoBehaviour mb, string method, float delay) { invokes.Add ((mb, method, time + delay)); }
		internal static void CancelInvoke (MonoBehaviour mb, string method) { invokes.RemoveAll (i => i.target == mb && i.method == method); }

		internal static void StepCoroutine (Coroutine c)
		{
			try {
				while (c.stack.Count > 0) {
					IEnumerator top = c.stack.Peek ();
					if (!top.MoveNext ()) { c.stack.Pop (); continue; }
					if (top.Current is IEnumerator nested) { c.stack.Push (nested); continue; }
					// A WWW that is done already does not wait; null waits a frame.
					if (top.Current is WWW www && www.isDone) continue;
					return;
				}
			} catch (Exception e) {
				Debug.LogException (e);
			}
			c.done = true;
		}

		internal static void QueueDestroy (Object obj)
		{
			if (obj && !pendingDestroy.Contains (obj)) pendingDestroy.Add (obj);
		}

		static void DestroyNow (Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (var mb in go.GetComponentsInTree<MonoBehaviour> ())
					if (mb.awoken && !mb.destroyed) Call (mb, "OnDestroy");
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform); else roots.Remove (go);
				MarkDestroyed (go);
			} else if (obj is Component c) {
				if (c is MonoBehaviour mb && mb.awoken) Call (mb, "OnDestroy");
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			} else obj.destroyed = true;
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children) MarkDestroyed (child.gameObject);
		}

		static IEnumerable<T> GetComponentsInTree<T> (this GameObject go)
		{
			return go.components.OfType<T> ().Concat (go.transform.children.SelectMany (c => c.gameObject.GetComponentsInTree<T> ())).ToList ();
		}
	}
}
