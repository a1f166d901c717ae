// Stand-in engine's host interface: what Unity's editor and player do around the scripts. The start
// (example/) and the tests use it to register prefabs and scenes, load a scene, run frames, tap, hold
// keys, set the platform, language, save folder and ad result, read the report and press dialog buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Debug.Log and every stand-in's event, one line each, in order.</summary>
		public static readonly List<string> Reported = new List<string>();

		public static void Report(string line) { Reported.Add(line); }

		/// <summary>Builds a prefab (not in the scene, no messages) and registers it under the path Resources.Load takes.</summary>
		public static GameObject Prefab(string path, Action<GameObject> build)
		{
			bool was = Scene.prefabMode;
			Scene.prefabMode = true;
			try
			{
				GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				build(root);
				Scene.prefabs[path] = root;
				return root;
			}
			finally { Scene.prefabMode = was; }
		}

		public static void RegisterScene(string name, Action build) { Scene.scenes[name] = build; }

		/// <summary>Builds the scene at once; its Awakes come at the start of the next frame.</summary>
		public static void LoadScene(string name) { Scene.Build(name); }

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Scene.Frame();
		}

		/// <summary>Whether a tap can reach the object: in the scene, active and on the screen.</summary>
		public static bool Tappable(GameObject go)
		{
			if (!go || !go.inScene || !go.activeInHierarchy) return false;
			Vector3 p = go.transform.position;
			return Math.Abs(p.x) < 50f && Math.Abs(p.y) < 50f;
		}

		/// <summary>OnMouseDown, N frames held, OnMouseUp; false when the tap can't reach the object.</summary>
		public static bool Tap(GameObject go, int frames = 1)
		{
			if (!Tappable(go)) return false;
			go.SendMessage("OnMouseDown");
			RunFrames(frames);
			if (go) go.SendMessage("OnMouseUp");
			return true;
		}

		public static void HoldKey(KeyCode key, int frames)
		{
			Scene.keys.Add(key);
			try { RunFrames(frames); }
			finally { Scene.keys.Remove(key); Scene.keysUp.Add(key); }
		}

		public static RuntimePlatform Platform { set { Application.platformSet = value; } }
		public static SystemLanguage Language { set { Application.languageSet = value; } }
		public static string SaveFolder { set { Application.dataPathSet = value; } }
		public static ShowResult AdResult { set { Advertisement.result = value; } }

		/// <summary>The open dialog's message and buttons, or null.</summary>
		public static string Dialog { get { return DialogManager.Instance.Shown; } }

		/// <summary>Presses "yes", "no" or "close" on the open dialog; false when it has no such button.</summary>
		public static bool PressDialog(string button) { return DialogManager.Instance.Press(button); }

		/// <summary>Everything back to a new program: no scene, prefabs, report, settings or save read.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToArray()) go.destroyed = true;
			Scene.objects.Clear();
			Scene.awakeQueue.Clear();
			Scene.destroyQueue.Clear();
			Scene.routines.Clear();
			Scene.prefabs.Clear();
			Scene.scenes.Clear();
			Scene.keys.Clear();
			Scene.keysUp.Clear();
			Scene.pendingLevel = null;
			Scene.frame = 0;
			Random.rng = new System.Random(1);
			Reported.Clear();
			Application.platformSet = null;
			Application.languageSet = null;
			Application.dataPathSet = null;
			AudioListener.volume = 1f;
			Advertisement.result = ShowResult.Finished;
			DialogManager.Instance.open.Clear();
			PreviewLabs.PlayerPrefs.Forget();
		}
	}
}
