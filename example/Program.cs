using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads level Logo, then runs one command a line from standard input
/// (wait S, tap NAME, key NAME, show) until its end or until the game quits. The first argument, if
/// any, is the folder of the save file.
/// </summary>
public static class Program {

	public const float frame = 0.02f;

	public static void Main (string[] args) {
		Start (args.Length > 0 ? args[0] : null);
		string line;
		while (!Player.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start (string data_path) {
		if (data_path != null)
			Application.dataPath = data_path;
		Player.quit = false;
		Scenes.Register ();
		Application.LoadLevel ("Logo");
		Player.Frame (frame);
	}

	public static void Run (string line) {
		var words = line.Split (' ');
		KeyCode key;
		switch (words[0]) {
		case "wait":
			for (int n = (int)Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / frame); n > 0 && !Player.quit; n--)
				Player.Frame (frame);
			break;
		case "tap":
			Tap (words[1]);
			break;
		case "key":
			if (Enum.TryParse (words[1], out key)) {
				Player.Hold (key);
				Player.Frame (frame);
			} else {
				Console.WriteLine ("no " + words[1]);
			}
			break;
		case "show":
			Console.WriteLine (Show ());
			break;
		}
	}

	/// <summary>Taps the centre of the first active object of that name that is on the screen.</summary>
	static void Tap (string name) {
		foreach (var g in Player.objects.Where (g => g.name == name && g.activeInHierarchy)) {
			var point = Camera.main.WorldToScreenPoint (g.transform.position);
			if (point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height) {
				Player.Tap (point);
				Player.Frame (frame);
				return;
			}
		}
		Console.WriteLine ("no " + name);
	}

	public static string Show () {
		var text = new StringBuilder (string.Format ("level {0} pause {1} lives {2} scores {3} record {4} wave {5} kills {6} accuracy {7} sound {8}",
			GameManager.current_scene, GameManager.isPause, GameManager.lives, GameManager.scores, GameManager.record,
			GameManager.current_wave, GameManager.kills, GameManager.accuracy, GameManager.soundEnabled));
		foreach (var g in Player.objects.Where (g => g.activeInHierarchy)) {
			text.Append ("\n" + g.name + " " + g.transform.position);
			var mesh = g.GetComponent<TextMesh> ();
			if (mesh != null)
				text.Append (" \"" + mesh.text + "\"");
			if (g.renderer != null && g.renderer.material.mainTexture != null)
				text.Append (" " + g.renderer.material.mainTexture.name);
		}
		return text.ToString ();
	}
}
