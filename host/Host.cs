// The host's commands (stand-in for Unity's player, not Unity's code): touches and keys typed by a
// person become the engine stand-in's input, frames run on game time, and "look" prints what shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	const int dragFrames = 10;

	/// <summary>Registers the scenes, loads the first one and runs its first frame.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		if (scene == "FinalLevel")
		{
			// As the map does when it enters the final level.
			GameManager.sector = 4;
			GameManager.levelToLoad = 0;
		}
		Player.Load(scene);
		Player.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "tap": Touch(words, 2, 0, 0); break;
			case "hold": Touch(words, 2, Seconds(words, 2, 1), 0); break;
			case "drag": Touch(words, 3, 0, dragFrames); break;
			case "wait": Frames(Seconds(words, 1, 1)); break;
			case "key": Key(words); break;
			case "look": Look(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); break;
			default: Player.Print("unknown command: " + words[0]); break;
		}
	}

	static float Seconds(string[] words, int index, float fallback)
	{
		float value;
		return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
	}

	static void Frames(float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Round(seconds / Time.step)); i > 0; i--) Player.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject found = Player.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		if (found == null) Player.Print("nothing active is named " + name);
		return found;
	}

	/// <summary>The object's point on screen, through the first active camera that sees it.</summary>
	static Vector2 ScreenPoint(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		Vector3 point = c != null && c.enabled ? c.bounds.center : go.transform.position;
		foreach (GameObject camObject in Player.Objects)
		{
			Camera cam = camObject.GetComponent<Camera>();
			if (cam == null || !cam.enabled || !camObject.activeInHierarchy) continue;
			Vector3 s = cam.WorldToScreenPoint(point);
			if (s.z > cam.nearClipPlane && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) return s;
		}
		return new Vector2(Screen.width / 2, Screen.height / 2);
	}

	/// <summary>Touches an object, holds still for some seconds or moves over some frames to a target, then lifts.</summary>
	static void Touch(string[] words, int needed, float holdSeconds, int moveFrames)
	{
		if (words.Length < needed) { Player.Print("usage: tap NAME | hold NAME SECONDS | drag NAME TARGET"); return; }
		GameObject go = Find(words[1]);
		if (go == null) return;
		Vector2 from = ScreenPoint(go), to = from;
		if (moveFrames > 0)
		{
			GameObject target = Find(words[2]);
			if (target == null) return;
			to = ScreenPoint(target);
		}
		Input.SetTouch(TouchPhase.Began, from);
		Player.Frame();
		for (int i = (int)Math.Round(holdSeconds / Time.step); i > 0; i--)
		{
			Input.SetTouch(TouchPhase.Stationary, from);
			Player.Frame();
		}
		for (int i = 1; i <= moveFrames; i++)
		{
			Input.SetTouch(TouchPhase.Moved, from + (to - from) * ((float)i / moveFrames));
			Player.Frame();
		}
		Input.SetTouch(TouchPhase.Ended, to);
		Player.Frame();
		Input.ReleaseTouch();
	}

	static void Key(string[] words)
	{
		KeyCode key;
		if (words.Length < 2 || !Enum.TryParse(words[1], out key)) { Player.Print("usage: key LeftArrow|RightArrow|Return [SECONDS]"); return; }
		Input.SetKey(key, true);
		if (words.Length > 2) Frames(Seconds(words, 2, 0)); else Player.Frame();
		Input.SetKey(key, false);
	}

	/// <summary>Prints the active objects (under NAME), one a line, indented under their parent.</summary>
	public static void Look(string name)
	{
		if (name != null)
		{
			GameObject go = Find(name);
			if (go != null) Look(go.transform, 0);
			return;
		}
		foreach (GameObject go in Player.Objects)
			if (go.transform.parent == null && go.activeInHierarchy) Look(go.transform, 0);
	}

	static void Look(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		List<string> shows = new List<string>();
		Renderer r = t.GetComponent<Renderer>();
		if (r != null && !r.enabled) shows.Add("(hidden)");
		else if (r is SpriteRenderer)
		{
			SpriteRenderer sr = (SpriteRenderer)r;
			if (sr.sprite != null) shows.Add(sr.sprite.name);
			if (sr.color.r != 1 || sr.color.g != 1 || sr.color.b != 1) shows.Add(sr.color.ToString());
		}
		else if (r != null && r.sharedMaterial != null) shows.Add(r.sharedMaterial.name);
		TextMesh text = t.GetComponent<TextMesh>();
		if (text != null) shows.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
		Player.Print(new string(' ', depth * 2) + t.gameObject.name + " " + t.position + (shows.Count > 0 ? " " + string.Join(" ", shows) : ""));
		foreach (Transform child in Player.Children(t)) Look(child, depth + 1);
	}
}
