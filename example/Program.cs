/*
 * Builds three levels in code, then reads console lines until input ends or a script quits. Each
 * line is played as one or more frames, and after it the level name, the elapsed time, every
 * active object with its position and text, and the last frame's GUI boxes are printed. Load must
 * run before Play, because it registers the level builders and loads Start. Play turns a line into
 * Engine.Send and Engine.Frame calls. Make, Prefab and Text build the objects a level needs.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the levels in code, plays frames from typed input and prints
/// what the screen would show.
/// </summary>
public static class Program
{

	public static void Main (string[] args)
	{
		// Two arguments set the screen size, width then height, e.g. "960 540"; any other count
		// keeps the default.
		if (args.Length == 2) {
			Screen.width = int.Parse (args[0]);
			Screen.height = int.Parse (args[1]);
		}
		Load ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Play (line);
			// Time is frames times 1/60 s, so after 300 frames this prints 5.00s.
			Console.WriteLine ($"{Engine.level} {Engine.frame * Engine.dt:0.00}s");
			foreach (GameObject g in Engine.Live) {
				Console.WriteLine ($"  {g.name} {g.transform.position} {g.GetComponent<GUIText> ()?.text}");
			}
			Engine.boxes.ForEach (b => Console.WriteLine ("  box " + b));
		}
	}

	public static void Load ()
	{
		Engine.levels["Start"] = () => {
			Make ("Play", default, typeof(StartGame));
			Make ("Title", default, typeof(ResolutionScaler));
			Make ("Quit", default, typeof(Quit));
		};
		Engine.levels["Main"] = () => {
			Make ("Main Camera", new Vector3 (0, 20, -20), typeof(Lookat), typeof(Quit));
			Make ("CamTarget", default, typeof(CamTarget));
			// These fields are filled before any script's Start runs, since Start is first called
			// in the next Engine.Frame.
			LevelLogic level = Make ("Level", default, typeof(LevelLogic)).GetComponent<LevelLogic> ();
			level.playerToSpawn = Prefab ("Player", default, typeof(Rigidbody), typeof(PlayerLogic), typeof(Movement));
			level.playerToSpawn.tag = "Player";
			level.enemyToSpawn = Prefab ("Enemy", default, typeof(Rigidbody), typeof(EnemiesLogic));
			level.playerSpawn = Prefab ("PlayerSpawn", default).transform;
			level.enemySpawn = Prefab ("EnemySpawn", new Vector3 (0, 0, 30)).transform;
			GameObject gun = Make ("PlayerGun", new Vector3 (0, 0, 3), typeof(BladeFire));
			gun.transform.Rotate (new Vector3 (90, 0, 0));
			gun.GetComponent<BladeFire> ().blade = Prefab ("BladeWeapon", default, typeof(Rigidbody), typeof(RotateBlade));
			Make ("Score", default, typeof(GUIText), typeof(ScoreCounter));
			Text ("GameOver", "GAME OVER");
		};
		Engine.levels["GameOver"] = () => {
			Text ("GameOver", "GAME OVER");
			Make ("Play", default, typeof(StartGame));
			Make ("Quit", default, typeof(Quit));
		};
		Engine.quit = false;
		Engine.Load ("Start");
	}

	/// <summary>
	/// Plays one typed line: "click NAME", or "[N] [WORD ...]", N frames holding the named inputs.
	/// </summary>
	public static void Play (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length == 2 && words[0] == "click") {
			Engine.Send (GameObject.Find (words[1]), "OnMouseDown");
			// Clearing the words plays the click as one frame with nothing held, so "click Play"
			// sends OnMouseDown and then steps once.
			words = new string[0];
		} else if (words.Length > 0 && int.TryParse (words[0], out int count)) {
			frames = count;
			words = words.Skip (1).ToArray ();
		}
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame (words);
		}
	}

	static GameObject Make (string name, Vector3 at, params Type[] parts)
	{
		GameObject g = new GameObject (name);
		g.transform.position = at;
		foreach (Type part in parts) {
			g.AddComponent (part);
		}
		return g;
	}

	// A prefab is kept out of the level; Instantiate copies it in.
	static GameObject Prefab (string name, Vector3 at, params Type[] parts)
	{
		GameObject g = Make (name, at, parts);
		Engine.objects.Remove (g);
		return g;
	}

	static void Text (string name, string text)
	{
		Make (name, default, typeof(GUIText)).GetComponent<GUIText> ().text = text;
	}
}
