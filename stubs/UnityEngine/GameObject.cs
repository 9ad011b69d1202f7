// Stand-in for UnityEngine.GameObject and Transform: a tree of objects with components in order.
// Lookups go through the object first, then its children depth first, active objects only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool mActive = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) : this (name, null) { }

		internal GameObject (string name, Transform parent)
		{
			this.name = name;
			transform = (Transform)AttachNew (typeof (Transform));
			if (parent != null) transform.SetParentQuiet (parent); else Engine.roots.Add (this);
		}

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy {
			get { return mActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (mActive == value) return;
			mActive = value;
			// Unity also sends OnEnable and OnDisable here; this stub sends neither and only wakes
			// scripts that have not woken yet.
			if (activeInHierarchy) Engine.AwakeTree (this);
		}

		internal void SetActiveQuiet (bool value) { mActive = value; }

		internal Component AttachNew (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			var c = AttachNew (type);
			if (c is MonoBehaviour mb && activeInHierarchy && !Engine.loading) Engine.Awake (mb);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			found.AddRange (go.components.OfType<T> ());
			foreach (var child in go.transform.children) Collect (child.gameObject, found);
		}

		/// <summary>Calls the named method, public or not, with no parameter or one, on each enabled
		/// MonoBehaviour of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no script has is skipped silently, whereas Unity by default logs an
			// error for a message with no receiver.
			foreach (var mb in components.OfType<MonoBehaviour> ().ToArray ())
				if (mb.enabled && !mb.destroyed) Engine.Call (mb, methodName, value == null ? new object[0] : new [] { value });
		}

		/// <summary>An active object with exactly this name, or null.</summary>
		public static GameObject Find (string name)
		{
			// Unity also reads a name containing '/' as a path through the hierarchy; this stub
			// compares whole names only.
			return Engine.Objects ().FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return mParent; } set { SetParent (value); } }

		/// <summary>
		/// Keeps localPosition, so the world position follows the new parent, while Unity's
		/// SetParent by default keeps the world position.
		/// </summary>
		public void SetParent (Transform value)
		{
			bool wasActive = gameObject.activeInHierarchy;
			SetParentQuiet (value);
			if (!wasActive && gameObject.activeInHierarchy) Engine.AwakeTree (gameObject);
		}

		internal void SetParentQuiet (Transform value)
		{
			if (mParent != null) mParent.children.Remove (this); else Engine.roots.Remove (gameObject);
			mParent = value;
			if (value != null) value.children.Add (this); else Engine.roots.Add (gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		/// <summary>World position: the parents' positions and scales applied, rotation left out.</summary>
		public Vector3 position {
			get {
				if (mParent == null) return localPosition;
				Vector3 p = mParent.position, s = mParent.lossyScale;
				return new Vector3 (p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
			set {
				if (mParent == null) { localPosition = value; return; }
				Vector3 p = mParent.position, s = mParent.lossyScale;
				localPosition = new Vector3 ((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}

		public Vector3 lossyScale {
			get {
				if (mParent == null) return localScale;
				Vector3 s = mParent.lossyScale;
				return new Vector3 (s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
	}
}
