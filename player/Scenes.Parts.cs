// The small parts' scenes, each named after its script: the keyboard, the prize splash, the page dots, a
// spinning object, the log viewer and the debug log. Where no script of this code calls a part (the crossword
// that listens to the keyboard, the pager's owner, GarbenorDebug's callers), the player stands in: it prints the
// keyboard's events and gives buttons whose click calls the part.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void AddParts(Dictionary<string, Action> scenes)
		{
			scenes["KeyboardScript"] = Teclado;
			scenes["NewPrizeSplashScript"] = PremioSplash;
			scenes["PaginadorScript"] = Paginador;
			scenes["Rotate"] = Giro;
			scenes["ReporterGUI"] = VisorLog;
			scenes["GarbenorDebug"] = LogButtons;
		}

		static void Teclado()
		{
			GameObject keyboard = Obj("Keyboard");
			KeyboardScript script = Add<KeyboardScript>(keyboard);
			script.audioSourceKeyboard = Audio("audioKeyboard", keyboard);
			script.clipKeyPressed = new AudioClip { name = "keyPressed" };
			// Hidden below the screen: a click on the layer, which covers the screen, slides it up by 800.
			script.layer = Button("layer", keyboard, "layerClick", null, 512, -400).gameObject;
			script.layer.GetComponent<BoxCollider>().size = new Vector3(1024, 768, 0);
			// The keys, 10 apart, lie over their background, which lies over the layer: a touch reaches the nearest.
			Button("fondoTeclado", keyboard, "backgroundClick", script.layer).transform.localPosition = new Vector3(0, 0, -1);
			string[] letras = { "A", "B", "C", "Ñ" };
			for (int i = 0; i < letras.Length; i++)
			{
				tk2dUIItem item = Item("tecla_" + letras[i], keyboard, "keyPressed", script.layer, -165 + i * 110, 0);
				item.transform.localPosition += new Vector3(0, 0, -2);
				Keyboard_Key_Script key = Add<Keyboard_Key_Script>(item.gameObject);
				key.letter = letras[i];
				key.keyboardController = script;
				script.listKeys.Add(item.gameObject);
			}
			// As the crossword blocks the letters it has no room for.
			script.listKeys[3].GetComponent<Keyboard_Key_Script>().blocked = true;
			KeyboardScript.onKeyPressed -= PrintKey;
			KeyboardScript.onKeyPressed += PrintKey;
			KeyboardScript.onShow -= PrintShow;
			KeyboardScript.onShow += PrintShow;
			KeyboardScript.onHide -= PrintHide;
			KeyboardScript.onHide += PrintHide;
			KeyboardScript.onCompleteShow -= PrintShown;
			KeyboardScript.onCompleteShow += PrintShown;
			KeyboardScript.onCompleteHide -= PrintHidden;
			KeyboardScript.onCompleteHide += PrintHidden;
		}

		static void PrintKey(string letter) => Engine.Print("keyboard", "key " + letter);
		static void PrintShow() => Engine.Print("keyboard", "show");
		static void PrintHide() => Engine.Print("keyboard", "hide");
		static void PrintShown() => Engine.Print("keyboard", "shown");
		static void PrintHidden() => Engine.Print("keyboard", "hidden");

		static void PremioSplash()
		{
			GameObject splash = Obj("NewPrizeSplash", null, 512, 384);
			NewPrizeSplashScript script = Add<NewPrizeSplashScript>(splash);
			script.audioSourceShow = Audio("audioShow", splash, "premioShow");
			script.audioSourceHide = Audio("audioHide", splash, "premioHide");
			Button("backgroundLayer", splash, "onClick", splash);
			GameObject caja = Sprite("sprCaja", splash).gameObject;
			script.txtTitle = Text("txtTitle", caja, 0, 120, "New prize!");
			script.txtDescription = Text("txtDescription", caja, 0, -80);
			script.txtDescription2 = Text("txtDescription2", caja, 0, -110);
			PrizeItemScript premio = Add<PrizeItemScript>(Obj("prize", caja));
			premio.goCandado = Sprite("candado", premio.gameObject).gameObject;
			premio.goPrize = Sprite("prenda", premio.gameObject).gameObject;
			premio.audioSourceShow = script.audioSourceShow;
		}

		static void Paginador()
		{
			GameObject paginador = Obj("Paginador", null, 512, 40);
			PaginadorScript script = Add<PaginadorScript>(paginador);
			var dots = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				int n = i + 1;
				tk2dButton dot = Button("pagin" + n, null, "", paginador, -200 + i * 100, 0);
				dot.ButtonPressedEvent += b => script.active(n);
				dots[i] = dot.gameObject;
			}
			script.pagin1 = dots[0];
			script.pagin2 = dots[1];
			script.pagin3 = dots[2];
			script.pagin4 = dots[3];
			script.pagin5 = dots[4];
		}

		static void Giro()
		{
			GameObject rueda = Obj("Rotate", null, 512, 384);
			Add<Rotate>(rueda);
			// A mark on its rim, whose x shows the spin about Y in the list.
			Obj("marca", rueda, 100, 0);
		}

		static void VisorLog()
		{
			GameObject reporter = Obj("Reporter");
			Add<global::Reporter>(reporter);
			Add<ReporterGUI>(reporter);
			LogButtons();
		}

		/// <summary>A button for each GarbenorDebug call: "log" without a level, then one a level.</summary>
		static void LogButtons()
		{
			Button("log", null, "", null, 200, 384).ButtonPressedEvent += b => GarbenorDebug.Log(b.name);
			foreach (GarbenorDebug.kLogTypeLog type in Enum.GetValues(typeof(GarbenorDebug.kLogTypeLog)))
				Button(type.ToString(), null, "", null, 400 + (int)type * 200, 384).ButtonPressedEvent += b => GarbenorDebug.Log(type, b.name);
		}
	}
}
