using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene {
	protected Scene() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.quitting = false;
	}

	protected static string Run(params string[] commands) {
		string status = null;
		foreach (string command in commands) status = Host.Run(command);
		return status;
	}
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
