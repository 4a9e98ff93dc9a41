// The games' scenes (JuegosSelectorScene's games, BuscaLetras, Bingo, TocaLetras), and the info box and success
// screen that other scenes reuse. Prefabs the code instantiates are inactive objects of the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Maps each game scene name to the builder that makes its objects.
		/// </summary>
		static partial void AddGames(Dictionary<string, Action> scenes)
		{
			scenes["BanyoScene"] = BanyoScene;
			scenes["CantidadesScene"] = CantidadesScene;
			scenes["TelefonoScene"] = TelefonoScene;
			scenes["EquivalenciaScene"] = EquivalenciaScene;
			scenes["FigurasScene"] = FigurasScene;
			scenes["LaberintoScene"] = LaberintoScene;
			scenes["SeriesScene"] = SeriesScene;
			scenes["BuscaLetras"] = BuscaLetras;
			scenes["Bingo"] = Bingo;
			scenes["TocaLetras"] = TocaLetras;
		}

		/// <summary>The info box (InfoBoxScript), hidden: its child "Box" hides it on the first tap, and its button
		/// "cerrarInfo" sends hide to target.</summary>
		internal static InfoBoxScript InfoBox(GameObject target, string hide = "hideInfo")
		{
			// The box sits at the screen centre, 512 and 384 of the 1024 x 768 screen, at z -10.
			// Its fondo layer is put at local z 1, behind Box at local z 0.
			GameObject info = Obj("info");
			info.transform.localPosition = new Vector3(512, 384, -10);
			InfoBoxScript script = Add<InfoBoxScript>(info);
			// The background layer covers the screen behind Box and takes the touches, so play stops under it.
			tk2dTiledSprite fondo = script.sprLayerBackground = Add<tk2dTiledSprite>(Obj("fondo", info));
			fondo.dimensions = new Vector2(1024, 768);
			fondo.transform.localPosition = new Vector3(0, 0, 1);
			Add<BoxCollider>(fondo.gameObject);
			// A BoxCollider plus a tk2dUIItem, with nothing else set on the item, lets the layer
			// catch touches without sending anything.
			Add<tk2dUIItem>(fondo.gameObject);
			// Box sends click to the info object itself, where InfoBoxScript sits.
			GameObject box = Item("Box", info, "click", info).gameObject;
			// At scale zero, Box and its title, description and close button are drawn at no size.
			box.transform.localScale = Vector3.zero;
			script.txtTitle = Text("titulo", box, 0, 150);
			script.txtDescription = Text("descripcion", box);
			// The close button targets the game object passed in, not the box, so each caller
			// picks the message through hide. The default is hideInfo.
			Button("cerrarInfo", target, hide, box, 200, -150);
			script.audioSourceInfoBox = Audio("audioInfoBox", info);
			script.audioInstruccionesFicha = Audio("instrucciones", info, "instrucciones");
			// audioShow and audioHide are bare clips made here with only a name, unlike the two
			// audio sources above.
			script.audioShow = new AudioClip { name = "infoShow" };
			script.audioHide = new AudioClip { name = "infoHide" };
			// Deactivated after every child and component is in place, so the whole info box
			// starts hidden.
			info.SetActive(false);
			return script;
		}

		/// <summary>The success screen (ExitoScript) with its star count, hidden until showExito; releasing "volverExito"
		/// goes back.</summary>
		internal static ExitoScript Exito(int starts = 0)
		{
			GameObject exito = Obj("Exito");
			ExitoScript script = Add<ExitoScript>(exito);
			// starts is the star count the screen is built with. Juego passes 3, and the cards'
			// Trazo scene uses the default 0.
			script.starts = starts;
			// The panel is a child at the screen centre with z -20. Only this panel is hidden at
			// the end, so the Exito object and its ExitoScript stay active.
			GameObject panel = script.exitoPrefab = Obj("exitoPrefab", exito);
			panel.transform.localPosition = new Vector3(512, 384, -20);
			script.imageExito = Sprite("imageExito", panel).gameObject;
			// The item is given Exito as its target, no click message, and onRelease as its
			// release message. ExitoScript2 sits on the item itself.
			tk2dUIItem volver = Item("volverExito", exito, "", panel, 0, -250);
			volver.SendMessageOnReleaseMethodName = "onRelease";
			Add<ExitoScript2>(volver.gameObject);
			// The star burst and both confetti systems are children of the panel, so they are
			// hidden along with it.
			script.particulasEstrella1 = Add<ParticleSystem>(Obj("particulasEstrella1", panel));
			script.confetiDelante = Add<ParticleSystem>(Obj("confetiDelante", panel));
			script.confetiDetras = Add<ParticleSystem>(Obj("confetiDetras", panel));
			script.audioSourceExito = Audio("audioExito", exito, "exito");
			// One named clip is made for each star count from 0 to 3.
			script.clip0Estrellas = new AudioClip { name = "0estrellas" };
			script.clip1Estrella = new AudioClip { name = "1estrella" };
			script.clip2Estrellas = new AudioClip { name = "2estrellas" };
			script.clip3Estrellas = new AudioClip { name = "3estrellas" };
			panel.SetActive(false);
			return script;
		}

		/// <summary>The back and info buttons of a game, and its info box.</summary>
		static GameObject Botones(GameObject game, string atras = "goBack")
		{
			// Back goes at the top left (40, 730) and info at the top right (984, 730), and both
			// message the game. What Botones returns is the info box's own GameObject, which the
			// scripts keep as info.
			Button("atras", game, atras, null, 40, 730);
			Button("infoButton", game, "showInfo", null, 984, 730);
			return InfoBox(game).gameObject;
		}

		/// <summary>A game's buttons and info box, the progress bar with its star, and the success screen.</summary>
		static (GameObject, GameObject, GameObject, tk2dClippedSprite) Juego(GameObject game, string atras = "goBack")
		{
			// Every game built through Juego gets the same parts. The callers deconstruct its four
			// results straight into info, existo, estrella and barrita, in that order.
			GameObject info = Botones(game, atras);
			GameObject progreso = Obj("progreso", null, 512, 40);
			tk2dClippedSprite barrita = Add<tk2dClippedSprite>(Obj("barrita", progreso));
			// A clip rect of zero width, so none of the bar shows at the start.
			barrita.ClipRect = new Rect(0, 0, 0, 1);
			// estrella sits under progreso, 155 left of the bar's centre at x 512. The success
			// screen is made with three stars.
			return (info, Exito(3).gameObject, Sprite("estrella", progreso, -155).gameObject, barrita);
		}

		/// <summary>An inactive prefab: a sprite whose button sends message to itself.</summary>
		static GameObject Prefab(string name, string message)
		{
			// Same as SelfButton, but switched off. Button gets no target, and the button is then
			// pointed at itself and deactivated, so each template is an inactive scene object.
			tk2dButton b = Button(name, null, message);
			b.targetObject = b.gameObject;
			b.gameObject.SetActive(false);
			return b.gameObject;
		}

		static void BanyoScene()
		{
			GameObject game = Obj("BanyoLetras");
			BanyoLetrasScript s = Add<BanyoLetrasScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			// The letter to find goes at the top centre but starts hidden.
			s.letraAmostrar = Sprite("letraAmostrar", null, 512, 720).gameObject;
			s.letraAmostrar.SetActive(false);
			s.burbujaPrefab = Prefab("burbuja", "pressed");
			// The bubble's components and children are added after Prefab has deactivated it.
			// Hiding burbujaExplotada leaves letra as the only active child sprite.
			BurbujaBanyoScript b = Add<BurbujaBanyoScript>(s.burbujaPrefab);
			b.letraSprite = Sprite("letra", s.burbujaPrefab).gameObject;
			b.burbujaExplotada = Sprite("burbujaExplotada", s.burbujaPrefab).gameObject;
			b.burbujaExplotada.SetActive(false);
			// Each bubble carries its own hit and miss sources rather than using sources on the
			// game object.
			b.aciertoAudio = Audio("aciertoAudio", s.burbujaPrefab, "acierto");
			b.falloAudio = Audio("falloAudio", s.burbujaPrefab, "fallo");
		}

		static void CantidadesScene()
		{
			GameObject game = Obj("Cantidades");
			CantidadesScript s = Add<CantidadesScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			s.numeroAMostrar = Sprite("numeroAMostrar", null, 850, 400).gameObject;
			// Unlike Prefab, this template is an item that sends objetoTocado to the game rather
			// than to itself. It is switched off by hand.
			s.prefab = Item("prefab", game, "objetoTocado").gameObject;
			s.prefab.SetActive(false);
			s.click = Audio("click", game, "click");
			s.acierto = Audio("acierto", game, "acierto");
		}

		static void TelefonoScene()
		{
			GameObject game = Obj("Telefono");
			telefonoScript s = Add<telefonoScript>(game);
			// The phone game gets only Botones: back and info buttons and an info box, with no
			// progress bar or success screen. Bingo and TocaLetras are built the same way.
			s.info = Botones(game);
			s.dial = Text("dial", null, 700, 650);
			s.diales = new List<tk2dTextMesh>();
			// Five number texts run down the left at x 200, from y 550 for telefono1 to y 150 for
			// telefono5.
			for (int i = 1; i <= 5; i++) s.diales.Add(Text("telefono" + i, null, 200, 650 - i * 100));
			// Keys 1 to 9 form a 3 x 3 pad, where (i - 1) % 3 picks the column and (i - 1) / 3 the
			// row. go1 lands at (500, 550), go5 at (600, 450) and go9 at (700, 350). go0 sits
			// under go8, between llamar and borrar.
			for (int i = 1; i <= 9; i++) Button("go" + i, game, "go" + i, null, 500 + (i - 1) % 3 * 100, 550 - (i - 1) / 3 * 100);
			Button("go0", game, "go0", null, 600, 250);
			Button("llamar", game, "llamar", null, 500, 250);
			Button("borrar", game, "borrar", null, 700, 250);
			s.acierto = Audio("acierto", game, "acierto");
			s.fallo = Audio("fallo", game, "fallo");
		}

		static void EquivalenciaScene()
		{
			GameObject game = Obj("Equivalencias");
			EquivalenciasScript s = Add<EquivalenciasScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			var img = new tk2dSprite[3];
			var botones = new GameObject[3];
			for (int i = 1; i <= 3; i++)
			{
				// Columns stand at x 262, 512 and 762. Each column's image and button group share
				// one position, with masImg 150 above and menosImg 150 below.
				img[i - 1] = Sprite("img" + i, null, 12 + i * 250, 400);
				botones[i - 1] = Obj("botones" + i, null, 12 + i * 250, 400);
				Button("masImg" + i, game, "masImg" + i, botones[i - 1], 0, 150);
				Button("menosImg" + i, game, "menosImg" + i, botones[i - 1], 0, -150);
			}
			(s.img1, s.img2, s.img3, s.botones1, s.botones2, s.botones3) = (img[0], img[1], img[2], botones[0], botones[1], botones[2]);
			s.acierto = Audio("acierto", game, "acierto");
		}

		static void FigurasScene()
		{
			GameObject game = Obj("Figuras");
			FigurasScript s = Add<FigurasScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			var b = new GameObject[4];
			var p = new GameObject[4];
			for (int i = 1; i <= 4; i++)
			{
				// Four columns stand at x 242, 422, 602 and 782, each pattern at y 550 above its
				// button at y 300. Button i sends tocado plus i to the game, for example tocado3.
				p[i - 1] = Sprite("patrin" + i, null, 62 + i * 180, 550).gameObject;
				b[i - 1] = Button("botones" + i, game, "tocado" + i, null, 62 + i * 180, 300).gameObject;
			}
			(s.patrin1, s.patrin2, s.patrin3, s.patrin4, s.botones1, s.botones2, s.botones3, s.botones4) = (p[0], p[1], p[2], p[3], b[0], b[1], b[2], b[3]);
			s.acierto = Audio("acierto", game, "acierto");
		}

		static void LaberintoScene()
		{
			GameObject game = Obj("Laberinto");
			LaberintoScript s = Add<LaberintoScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			s.objetivo = Sprite("objetivo", null, 512, 660).gameObject;
			s.objetivo.SetActive(false);
			s.inicioImage = Sprite("inicio").gameObject;
			s.finImage = Sprite("fin").gameObject;
			s.prefab = Prefab("prefab", "tocado");
			LaberintoBotonScript c = Add<LaberintoBotonScript>(s.prefab);
			// parent links the template's LaberintoBotonScript back to the game's script.
			c.parent = s;
			c.acierto = Audio("acierto", s.prefab, "acierto");
			c.fallo = Audio("fallo", s.prefab, "fallo");
		}

		static void SeriesScene()
		{
			GameObject game = Obj("Series");
			SeriesScript s = Add<SeriesScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game);
			s.patron1 = Sprite("patron1", null, 412, 600).gameObject;
			s.patron2 = Sprite("patron2", null, 612, 600).gameObject;
			// The patterns and the sites get a BoxCollider2D, unlike the BoxCollider that the
			// buttons carry.
			Add<BoxCollider2D>(s.patron1);
			Add<BoxCollider2D>(s.patron2);
			s.guia1 = Sprite("guia1", null, 112, 450).gameObject;
			s.guia2 = Sprite("guia2", null, 262, 450).gameObject;
			s.guia1.SetActive(false);
			s.guia2.SetActive(false);
			s.sitios = new List<GameObject>();
			// Six sites run along y 250, 140 apart, from x 152 to x 852. Each gets a
			// HelpSeriesScript and joins sitios in order, sitio1 first.
			for (int i = 1; i <= 6; i++)
			{
				GameObject sitio = Sprite("sitio" + i, null, 12 + i * 140, 250).gameObject;
				Add<BoxCollider2D>(sitio);
				Add<HelpSeriesScript>(sitio);
				s.sitios.Add(sitio);
			}
			// objTocado is given no position and starts hidden.
			s.objTocado = Sprite("objTocado").gameObject;
			s.objTocado.SetActive(false);
			s.soundAcierto = Audio("soundAcierto", game, "acierto");
			s.soundFallo = Audio("soundFallo", game, "fallo");
		}

		static void BuscaLetras()
		{
			// Here, as in Bingo and TocaLetras, the back button sends goAtras rather than the
			// default goBack.
			GameObject game = Obj("BuscaLetras");
			BuscaLetrasScript s = Add<BuscaLetrasScript>(game);
			(s.info, s.existo, s.estrella, s.barrita) = Juego(game, "goAtras");
			s.cuadricula = Sprite("cuadricula", null, 511, 328).gameObject;
			s.objetivo = Text("objetivo", null, 150, 500);
			// The letter template is a self-targeted checkLetra button. It holds a letra text and
			// a parent link to the game's script.
			s.prefab = Prefab("PrefabLetra", "checkLetra");
			LetraBusquedaControScript l = Add<LetraBusquedaControScript>(s.prefab);
			l.letra = Text("letra", s.prefab);
			l.parent = s;
			s.acierto = Audio("acierto", game, "acierto");
			s.fallo = Audio("fallo", game, "fallo");
		}

		static void Bingo()
		{
			GameObject game = Obj("Bingo");
			BingoControllerScript s = Add<BingoControllerScript>(game);
			s.info = Botones(game, "goAtras");
			// bombo sends muestraLetra to the game. bola and its child letraBola start hidden
			// together.
			s.bombo = Button("bombo", game, "muestraLetra", null, 300, 400).gameObject;
			s.bola = Sprite("bola", null, 300, 500).gameObject;
			s.letraBola = Text("letraBola", s.bola);
			s.bola.SetActive(false);
			s.letraMay = Text("letraMay", null, 650, 450);
			s.letraMin = Text("letraMin", null, 850, 450);
			// The script keeps the tk2dSprite of each of the soloAbc and soloAei buttons, not the
			// buttons themselves.
			s.abc = Button("soloAbc", game, "soloAbc", null, 650, 150).GetComponent<tk2dSprite>();
			s.aei = Button("soloAei", game, "soloAei", null, 850, 150).GetComponent<tk2dSprite>();
			Button("alumnos", game, "goToAlumnos", null, 984, 40);
			s.letra = Audio("letra", game);
		}

		static void TocaLetras()
		{
			GameObject game = Obj("TocaLetras");
			TocaLetrasScript s = Add<TocaLetrasScript>(game);
			s.info = Botones(game, "goAtras");
			// The string holds twenty-seven letters, with Ñ after N, laid out nine to a row. i % 9
			// gives x from 112 to 912, and i / 9 drops each row by 150. A lands at (112, 550), Ñ
			// at index 14 at (612, 400), and Z at (912, 250).
			string abc = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
			// Each letter is an item named after the letter itself that sends letraTocada to the
			// game, with a child text named letra showing it. Host.Find reaches it by that name,
			// as in click A.
			for (int i = 0; i < abc.Length; i++)
				Text("letra", Item(abc[i].ToString(), game, "letraTocada", null, 112 + i % 9 * 100, 550 - i / 9 * 150).gameObject, 0, 0, abc[i].ToString());
		}
	}
}
