/*
 * Starts the game as a player would: `full` picks the full edition, `android` runs as an Android
 * device. Then it reads one command a line from standard input:
 *   click TEXT [N] | click "TEXT" [N]   the N-th button of that text or texture (1 by default; quote
 *                                       a text that ends in a number); it, slide and fire run one
 *                                       frame more, to draw or shoot what follows
 *   slide N VALUE                       the N-th slider
 *   mouse X Y                           screen pixels, origin bottom left
 *   fire | wait SECONDS | show | pause on|off | quit
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
	public static void Start(bool full, bool android)
	{
		Engine.Reset();
		Engine.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Scenes.Register(full ? Type.paided : Type.free);
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs one typed command; returns what `show` prints, else an empty string.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float seconds = Time.fixedDeltaTime;
		switch (words[0])
		{
			case "show": return Show();
			case "click":
				int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.LastIndexOf(' ');
				int n;
				if (end < 0 || !int.TryParse(rest.Substring(end + 1), out n)) { n = 1; end = rest.Length; }
				Engine.Click(rest.Substring(0, end).Trim('"'), n);
				seconds *= 2;
				break;
			case "slide":
				string[] slide = rest.Split(' ');
				Engine.Slide(int.Parse(slide[0]), Number(slide[1]));
				seconds *= 2;
				break;
			case "mouse":
				string[] xy = rest.Split(' ');
				Engine.mouse = new Vector3(Number(xy[0]), Number(xy[1]), 0);
				break;
			case "fire": Engine.fire = true; seconds *= 2; break;
			case "wait": seconds = Math.Max(seconds, Number(rest)); break;
			case "pause": Engine.Pause(rest == "on"); break;
			case "quit": Application.Quit(); return "";
			case "": return "";
			default: return "unknown command: " + words[0] + "\n";
		}
		for (float t = 0; t < seconds - 0.001f && !Engine.quit; t += Time.fixedDeltaTime) Engine.Frame();
		return "";
	}

	static string Show()
	{
		StringBuilder text = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (string element in Engine.gui) text.Append("  " + element + "\n");
		Camera cam = Camera.main;
		foreach (GameObject g in Engine.SceneObjects)
		{
			Vector3 p = cam ? cam.WorldToScreenPoint(g.transform.position) : g.transform.position;
			text.AppendFormat(CultureInfo.InvariantCulture, "  object: {0} [{1}] at ({2:F0}, {3:F0})", g.name, g.tag, p.x, p.y);
			TextMesh mesh = g.GetComponent<TextMesh>();
			AudioSource source = g.GetComponent<AudioSource>();
			ParticleSystem particles = g.GetComponent<ParticleSystem>();
			if (mesh) text.Append(" text \"" + mesh.text + "\"");
			if (source) text.Append(" volume " + source.volume.ToString("0.###", CultureInfo.InvariantCulture));
			if (particles) text.Append(particles.isPlaying ? " particles playing" : " particles stopped");
			text.Append("\n");
		}
		text.Append("cursor: " + (Screen.showCursor ? "shown" : "hidden") + "\n");
		return text.ToString();
	}

	public static void Main(string[] args)
	{
		Start(args.Contains("full"), args.Contains("android"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
		if (!Engine.quit) Application.Quit();
	}
}
