// The engine's host: keeps the frame loop going and carries out the typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Player
{
	public class Host
	{
		/// <summary>Frames run after each command, so that its effects (a scene load, a coroutine) show.</summary>
		public const int SettleFrames = 3;

		public bool Done { get; private set; }

		public Host()
		{
			Engine.SceneBuilder = Scenes.Build;
		}

		public void Start(string scene)
		{
			Engine.LoadSceneNow(scene);
			Frames(SettleFrames);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Tick();
		}

		public void Execute(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			try
			{
				switch (w[0])
				{
					case "scene": Start(w[1]); return;
					case "list": List(); return;
					case "click": Click(Find(w[1])); break;
					case "touch": Touch(w.Skip(1).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()); break;
					case "type": Find(w[1]).GetComponent<tk2dUITextInput>().Text = string.Join(" ", w.Skip(2)); break;
					case "wait": Frames(Mathf.Max(1, Mathf.RoundToInt(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime))); return;
					case "pick": Pick(string.Join(" ", w.Skip(1))); break;
					case "quit": Done = true; return;
					case "help": Help(); return;
					default: Engine.Out.WriteLine("unknown command: " + w[0] + " (type help)"); return;
				}
				Frames(SettleFrames);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Engine.Out.WriteLine("bad command: " + line + ": " + e.Message + " (type help)");
			}
			if (Application.QuitRequested) Done = true;
		}

		static void Help()
		{
			Engine.Out.WriteLine("scene NAME | list | click OBJECT[#N] | touch X Y [X Y ...] | type OBJECT TEXT | wait SECONDS | pick PATH | quit");
		}

		/// <summary>The active object of that name or path; NAME#N is the Nth active object of that name (clones share names).</summary>
		public static GameObject Find(string name)
		{
			string[] n = name.Split('#');
			GameObject g = n.Length == 2 ? Engine.Objects.Where(o => o.activeInHierarchy && o.name == n[0]).ElementAtOrDefault(int.Parse(n[1]) - 1) : GameObject.Find(name);
			if (g == null) throw new ArgumentException("no active object named " + name);
			return g;
		}

		/// <summary>Presses the object's button: a tk2d UI item or button.</summary>
		public static void Click(GameObject g)
		{
			tk2dUIItem item = g.GetComponent<tk2dUIItem>();
			tk2dButton button = g.GetComponent<tk2dButton>();
			if (item == null && button == null) throw new ArgumentException(g.name + " has no button");
			// A script's exception is logged and play goes on, as the engine does for a touch.
			try
			{
				if (item != null) item.Click();
				if (button != null) button.Click();
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>A finger down on the first point, moved through the others, lifted on the last; one frame a point.</summary>
		public static void Touch(params float[] xy)
		{
			if (xy.Length < 2 || xy.Length % 2 != 0) throw new ArgumentException("touch takes X Y pairs");
			int n = xy.Length / 2;
			Vector2 last = new Vector2(xy[0], xy[1]);
			for (int i = 0; i <= n; i++)
			{
				Vector2 p = new Vector2(xy[Math.Min(i, n - 1) * 2], xy[Math.Min(i, n - 1) * 2 + 1]);
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : TouchPhase.Moved;
				Input.SetTouches(new UnityEngine.Touch { fingerId = 0, position = p, deltaPosition = p - last, phase = phase, tapCount = 1 });
				last = p;
				Engine.Tick();
			}
		}

		static void Pick(string path)
		{
			if (FileBrowser.Open == null) throw new ArgumentException("no file picker is open");
			FileBrowser.Open.Pick(path);
		}

		/// <summary>Prints the active objects: name, sprite, text and position, children indented.</summary>
		public static void List()
		{
			foreach (GameObject g in Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy)) List(g, 0);
		}

		static void List(GameObject g, int depth)
		{
			if (!g.activeInHierarchy) return;
			string line = new string(' ', depth * 2) + g.name;
			tk2dBaseSprite sprite = g.GetComponent<tk2dBaseSprite>();
			if (sprite != null) line += " [sprite " + sprite.spriteId + " " + sprite.CurrentSprite?.name + "]";
			SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) line += " [image " + sr.sprite.name + "]";
			tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
			if (text != null) line += " \"" + text.text + "\"";
			tk2dUITextInput input = g.GetComponent<tk2dUITextInput>();
			if (input != null) line += " [input \"" + input.Text + "\"]";
			Vector3 p = g.transform.position;
			line += string.Format(CultureInfo.InvariantCulture, " @ ({0:0.#}, {1:0.#})", p.x, p.y);
			Engine.Out.WriteLine(line);
			foreach (Transform child in g.transform) List(child.gameObject, depth + 1);
		}
	}
}
