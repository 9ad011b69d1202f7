using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stack of back actions, one pushed by each open dialog. The back key (Escape) runs the last one
/// without removing it: the dialog removes its own entry as it closes. Placed on the main camera; the
/// stack is cleared when the scene ends.
/// </summary>
public class BackButton : MonoBehaviour {

	private static List<System.Action> actions = new List<System.Action>();

	public static void AddAction(System.Action action) {
		actions.Add(action);
	}

	public static void RemoveLastAction() {
		if (actions.Count > 0)
			actions.RemoveAt(actions.Count - 1);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && actions.Count > 0) {
			System.Action action = actions[actions.Count - 1];
			if (action != null)
				action();
		}
	}

	void OnDestroy() {
		actions.Clear();
	}
}
