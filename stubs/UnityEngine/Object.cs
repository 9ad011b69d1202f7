// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour: plain C# classes with
// Unity's meaning of null (a destroyed object is false), deferred Destroy and Instantiate of a
// whole tree. Only what the project's scripts and the console host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return !aLive && !bLive;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return name; }

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy (Object obj) { Engine.QueueDestroy (obj); }

		/// <summary>
		/// Unity places the clone at the given position and rotation in world space. This stub
		/// ignores rotation and sets only localPosition, and only when the copy is a GameObject.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate (original);
			if (copy is GameObject go) go.transform.localPosition = position;
			return copy;
		}

		/// <summary>Clones a GameObject (or a component's GameObject) with its children, components and
		/// their field values; references inside the tree point into the clone.</summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Unity's Instantiate also clones other Objects, but this stub throws
			// ArgumentException for anything but a GameObject or Component.
			if (source == null) throw new ArgumentException ("Instantiate needs a GameObject or a Component");
			var map = new Dictionary<Object, Object> ();
			GameObject clone = CloneTree (source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields (c, (Component)pair.Value, map);
			if (clone.activeInHierarchy) Engine.AwakeTree (clone);
			return (T)map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name, parent);
			go.SetActiveQuiet (source.activeSelf);
			go.tag = source.tag;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (var c in source.components) {
				if (c is Transform) continue;
				map [c] = go.AttachNew (c.GetType ());
			}
			foreach (Transform child in source.transform.children)
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform tf) {
				var tt = (Transform)to;
				tt.localPosition = tf.localPosition; tt.localScale = tf.localScale; tt.localRotation = tf.localRotation;
				return;
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			// Every instance field is copied, private and non-serialized ones included, whereas
			// Unity copies only serialized fields. Readonly fields are skipped.
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			switch (value) {
			case null: return null;
			case Object o: return map.TryGetValue (o, out var mapped) ? mapped : o;
			case string _: return value;
			case Delegate _: return value;
			case Array a: {
				var copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue (CopyValue (a.GetValue (i), map), i);
				return copy;
			}
			case IList list when value.GetType ().IsGenericType: {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (var item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			}
			Type type = value.GetType ();
			if (type.IsValueType || !type.IsDefined (typeof (SerializableAttribute), false)) return value;
			object clone = Activator.CreateInstance (type, true);
			foreach (var f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue (clone, CopyValue (f.GetValue (value), map));
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal MonoBehaviour owner;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method after the given seconds of frames.</summary>
		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time); }
		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }

		/// <summary>Runs the routine to its first yield now; the rest runs frame by frame.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this };
			c.stack.Push (routine);
			Engine.StepCoroutine (c);
			if (!c.done) Engine.coroutines.Add (c);
			return c;
		}
	}
}
