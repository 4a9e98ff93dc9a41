// The scene table: for each scene name the scripts load, the objects, components and field wiring that its
// scripts read, built from code (no art: sprites come from the placeholder collection).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
		{
			["AgeSelector"] = AgeSelector,
			["UnitSelector"] = UnitSelector,
			["JuegosSelectorScene"] = JuegosSelectorScene,
		};

		// Each area of the program adds its scenes in its own file.
		static partial void AddGames(Dictionary<string, Action> scenes);
		static partial void AddContent(Dictionary<string, Action> scenes);
		static partial void AddPainting(Dictionary<string, Action> scenes);
		static partial void AddCards(Dictionary<string, Action> scenes);
		static partial void AddTeacherTools(Dictionary<string, Action> scenes);
		static partial void AddParts(Dictionary<string, Action> scenes);

		static Scenes()
		{
			AddGames(table);
			AddContent(table);
			AddPainting(table);
			AddCards(table);
			AddTeacherTools(table);
			AddParts(table);
		}

		/// <summary>Builds the named scene; false when it is not built here.</summary>
		public static bool Build(string name)
		{
			if (!table.TryGetValue(name, out Action build)) return false;
			Obj("Main Camera", null, 512, 384).AddComponent<Camera>().gameObject.AddComponent<tk2dCamera>();
			build();
			return true;
		}

		// ---- helpers ----

		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = new Vector3(x, y, 0);
			return g;
		}

		static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

		static tk2dSprite Sprite(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			tk2dSprite s = Add<tk2dSprite>(Obj(name, parent, x, y));
			Add<MeshRenderer>(s.gameObject);
			return s;
		}

		static tk2dTextMesh Text(string name, GameObject parent = null, float x = 0, float y = 0, string text = "")
		{
			tk2dTextMesh t = Add<tk2dTextMesh>(Obj(name, parent, x, y));
			t.text = text;
			return t;
		}

		/// <summary>A sprite with a collider and a tk2d button that sends message to target.</summary>
		static tk2dButton Button(string name, GameObject target, string message, GameObject parent = null, float x = 0, float y = 0)
		{
			tk2dSprite s = Sprite(name, parent, x, y);
			Add<BoxCollider>(s.gameObject);
			tk2dButton b = Add<tk2dButton>(s.gameObject);
			b.targetObject = target;
			b.messageName = message;
			return b;
		}

		/// <summary>A sprite with a collider and a tk2d UI item that sends message (with itself) to target on a click.</summary>
		static tk2dUIItem Item(string name, GameObject target, string message, GameObject parent = null, float x = 0, float y = 0)
		{
			tk2dSprite s = Sprite(name, parent, x, y);
			Add<BoxCollider>(s.gameObject);
			tk2dUIItem i = Add<tk2dUIItem>(s.gameObject);
			i.sendMessageTarget = target;
			i.SendMessageOnClickMethodName = message;
			return i;
		}

		static AudioSource Audio(string name, GameObject parent, string clip = null)
		{
			AudioSource a = Add<AudioSource>(Obj(name, parent));
			if (clip != null) a.clip = new AudioClip { name = clip };
			return a;
		}

		// ---- menus ----

		static void AgeSelector()
		{
			GameObject controller = Obj("AgeSelector");
			AgeSelectorScript script = Add<AgeSelectorScript>(controller);
			script.info = Sprite("info", null, 512, 384).gameObject;
			Text("infoText", script.info, 0, 0, "INFORMACIÓN");
			script.info.SetActive(false);
			Button("unidad1", controller, "go1", null, 262, 384);
			Button("unidad2", controller, "go2", null, 512, 384);
			Button("unidad3", controller, "go3", null, 762, 384);
			Button("infoButton", controller, "goInfo", null, 960, 700);
			Button("cerrar", controller, "cerrar", null, 60, 700);
		}

		static void UnitSelector()
		{
			GameObject controller = Obj("SelectorController");
			SelectorControllerScript script = Add<SelectorControllerScript>(controller);
			script.gusano = Sprite("gusano", null, 100, 650).gameObject;
			string[] actividades = { "goToGenerador", "goToBits", "goToTrazo", "goToPictos", "goToCuento", "goToLibro", "goToAlumnos", "goToJuegos" };
			for (int i = 0; i < actividades.Length; i++)
				Button(actividades[i], controller, actividades[i], null, 212 + (i % 4) * 200, 450 - (i / 4) * 200);
			BackButton("atras");
		}

		static void JuegosSelectorScene()
		{
			GameObject controller = Obj("SelectorJuegos");
			SelectorJuegosScript script = Add<SelectorJuegosScript>(controller);
			script.gusano = Sprite("gusano", null, 100, 650).gameObject;
			string[] juegos = { "goToNumeros", "goToCantidadesScene", "goToTelefono", "goToEquivalencias", "goToFiguras", "goToLaberinto", "goToSeries" };
			for (int i = 0; i < juegos.Length; i++)
				Button(juegos[i], controller, juegos[i], null, 212 + (i % 4) * 200, 450 - (i / 4) * 200);
			UpperBar();
		}

		/// <summary>The upper bar with its title, subtitle and back button (UpperBarScript).</summary>
		static UpperBarScript UpperBar()
		{
			GameObject bar = Obj("UpperBar", null, 512, 730);
			UpperBarScript script = Add<UpperBarScript>(bar);
			script.titulo = Text("titulo", bar, 0, 10);
			script.subtitulo = Text("subtitulo", bar, 0, -15);
			Button("atrasFicha", bar, "atrasFicha", bar, -470, 0);
			return script;
		}

		/// <summary>A back button on its own AtrasSelectorScript, sending the given message.</summary>
		static GameObject BackButton(string message)
		{
			GameObject atras = Obj("AtrasSelector");
			Add<AtrasSelectorScript>(atras);
			Button("atras", atras, message, atras, 40, 730);
			return atras;
		}
	}
}
