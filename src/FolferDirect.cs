using UnityEngine;
using System.IO;
using System.Reflection;

public class FolferDirect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("123");
		// Logs the names of files in the directory that holds the executing assembly.
		string path = Assembly.GetExecutingAssembly().Location;
		DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(path));
		foreach (var file in folder.GetFiles()) {
			Debug.Log(file.Name);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
