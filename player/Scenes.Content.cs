// The content scenes: picture dictionary, pictograms, stories, flip book, the worksheet viewer and its selector.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Each entry maps a scene name to the builder that makes its objects. FichasSelector and
		/// SelectorFichasScene share one builder, so either name gives the same three thumbnails.
		/// </summary>
		static partial void AddContent(Dictionary<string, Action> scenes)
		{
			scenes["DiccionarioScene"] = DiccionarioScene;
			scenes["PictosScene"] = PictosScene;
			scenes["CuentosScene"] = CuentosScene;
			scenes["LibroScene"] = LibroScene;
			scenes["VisorFichasScene"] = VisorFichasScene;
			scenes["FichasSelector"] = FichasSelector;
			scenes["SelectorFichasScene"] = FichasSelector;
		}

		/// <summary>A button that sends message to its own object, as the prefabs' buttons do.</summary>
		static GameObject SelfButton(string name, string message, GameObject parent = null, float x = 0, float y = 0)
		{
			// Button gets no target here, and the next line points it at its own object. The
			// message therefore goes to whatever component is later added to this button
			// (letraPrefab, ImageLetraScript, PictoImageScript, ResourcesGoScript and so on).
			tk2dButton b = Button(name, null, message, parent, x, y);
			b.targetObject = b.gameObject;
			return b.gameObject;
		}

		static void DiccionarioScene()
		{
			GameObject controller = Obj("DiccionarioVisual");
			DiccionarioVisualScript script = Add<DiccionarioVisualScript>(controller);
			// The letter and image templates are built as self-targeted buttons and are switched
			// off only after their components and children are added, so they sit in the scene
			// inactive.
			script.prefabLetra = SelfButton("letra", "selected");
			Add<letraPrefab>(script.prefabLetra).fondoletra = Sprite("fondoletra", script.prefabLetra).gameObject;
			script.prefabLetra.SetActive(false);
			script.prefabImagen = SelfButton("imagenesLetra", "openImage");
			Add<ImageLetraScript>(script.prefabImagen);
			script.prefabImagen.SetActive(false);
			script.letraGrande = Sprite("letraGrande", null, 200, 620).gameObject;
			// mostrarLetra groups the enlarged image, its word and the cerrar button. The button
			// sends closeImage to the controller, not to the group itself.
			script.mostrarLetra = Obj("mostrarLetra", null, 512, 384);
			script.mostrarLetraImagen = Sprite("imagen", script.mostrarLetra);
			script.mostrarLetraTexto = Text("palabra", script.mostrarLetra, 0, -200);
			Button("cerrar", controller, "closeImage", script.mostrarLetra, 300, 250);
			script.letraAudio = Audio("letraAudio", controller);
			BackButton("atras");
		}

		static void PictosScene()
		{
			GameObject controller = Obj("Pictogramas");
			PictogramasScript script = Add<PictogramasScript>(controller);
			script.prefabPicto = SelfButton("picto", "openImage");
			// imagen is a child object with a plain SpriteRenderer rather than a tk2d sprite, and
			// the template's PictoImageScript holds it.
			Add<PictoImageScript>(script.prefabPicto).imagen = Add<SpriteRenderer>(Obj("imagen", script.prefabPicto));
			script.prefabPicto.SetActive(false);
			// prefabLetrPicto starts as an empty list rather than null.
			script.prefabLetrPicto = new List<GameObject>();
			script.sonido = Audio("sonido", controller);
			script.mostrarLetra = Obj("mostrarLetra", null, 512, 384);
			script.mostrarLetraImagen = Add<SpriteRenderer>(Obj("imagen", script.mostrarLetra));
			script.mostrarLetraTexto = Text("texto", script.mostrarLetra, 0, -200);
			Button("cerrar", controller, "closeImage", script.mostrarLetra, 300, 250);
			// Hidden only after its image, text and close button are built beneath it.
			script.mostrarLetra.SetActive(false);
			script.soundButton = Button("toogleSound", controller, "toogleSound", null, 960, 700).GetComponent<tk2dSprite>();
			script.soundButton.SetSprite(23);
			BackButton("atras");
		}

		static void CuentosScene()
		{
			GameObject controller = Obj("VisorCuentos");
			VisorCuentosControllerScript script = Add<VisorCuentosControllerScript>(controller);
			script.placeholder = Sprite("cuento", null, 512, 384);
			script.putoMarcoVelsarix = Add<tk2dTiledSprite>(Obj("marco", null, 512, 384)).gameObject;
			script.adelanteButton = Button("adelante", controller, "adelante", null, 980, 384).gameObject;
			// The page buttons flank the page at x 512: adelante is at x 980 and atras at x 44.
			// The atras button starts hidden.
			script.atrasButton = Button("atras", controller, "atras", null, 44, 384).gameObject;
			script.atrasButton.SetActive(false);
			script.botonImprimir = Sprite("imprimir", null, 900, 700).gameObject;
			Button("video", controller, "goToVideo", null, 960, 700);
			BackButton("atras");
		}

		static void LibroScene()
		{
			GameObject controller = Obj("LibroMovil");
			LibroMovilScript script = Add<LibroMovilScript>(controller);
			var tiras = new GameObject[5];
			// Five strips step down 120 apart. i = 1 puts img1 at y 620 with sprite 01_01, and i =
			// 5 puts img5 at y 140 with sprite 05_01.
			for (int i = 1; i <= 5; i++)
			{
				tk2dSprite tira = Sprite("img" + i, null, 512, 740 - i * 120);
				tira.SetSprite("0" + i + "_01");
				tiras[i - 1] = tira.gameObject;
				// Each arrow takes the touches on its own 40 high, as they stand 40 apart.
				Button("up" + i, controller, "up" + i, null, 900, 760 - i * 120).GetComponent<BoxCollider>().size = new Vector3(100, 40, 0);
				// Each strip's up arrow sits 20 above the strip's y and its down arrow 20 below
				// it. For img1 at y 620, that gives up1 at 640 and down1 at 600.
				Button("down" + i, controller, "down" + i, null, 900, 720 - i * 120).GetComponent<BoxCollider>().size = new Vector3(100, 40, 0);
			}
			// The array only gathers the strips inside the loop. The script takes them as five
			// separate fields.
			script.img1 = tiras[0];
			script.img2 = tiras[1];
			script.img3 = tiras[2];
			script.img4 = tiras[3];
			script.img5 = tiras[4];
			BackButton("atras");
		}

		static void VisorFichasScene()
		{
			GameObject controller = Obj("VisorFichas");
			VisorFichasScript script = Add<VisorFichasScript>(controller);
			script.name = Text("titulo", null, 512, 740);
			script.fichaNum = Text("fichaNum", null, 512, 715);
			script.placeholder = Sprite("ficha", null, 512, 384);
			// atrasFicha at the top left sends its own message. atras and adelante, at x 144 and
			// 980 on the middle row, send theirs to the same controller.
			Button("atrasFicha", controller, "atrasFicha", null, 40, 730);
			script.atrasButton = Button("atras", controller, "atras", null, 144, 384).gameObject;
			script.adelanteButton = Button("adelante", controller, "adelante", null, 980, 384).gameObject;

			// The painter (PaintToolController on its canvas) and the paint menu that drives it.
			script.painter = Painter().gameObject;
			// The paint menu drives the same Painter object the viewer holds. Its one draw tile is
			// made a child of that object.
			script.controllerPintar = Add<ControllerPaintMenu>(Obj("ControllerPaintMenu"));
			script.controllerPintar.Painter = script.painter;
			script.controllerPintar.drawTiles = new[] { Sprite("drawTile", script.painter) };
			script.rubberButton = Sprite("rubber", null, 980, 100).gameObject;

			// Each side button sends its own message to the controller. The script keeps the
			// GameObjects, not their tk2dButton components.
			script.favorito = Button("favorito", controller, "toogleFav", null, 980, 700).gameObject;
			script.reversoImage = Button("reverso", controller, "showReverso", null, 980, 600).gameObject;
			script.interactivaBtn = Button("interactiva", controller, "goInteractiva", null, 44, 600).gameObject;
			script.trazo = Button("trazo", controller, "goToTrazo", null, 44, 500).gameObject;
			script.adaptacionCirriular = Button("adaptacion", controller, "showAdaptacion", null, 44, 400).gameObject;
			script.orientacion = Button("orientacion", controller, "showRecursosScene", null, 44, 300).gameObject;
			Button("info", controller, "toogleInfoScreen", null, 44, 200);

			script.recursosScene = Obj("recursos", null, 512, 384);
			// cerrarRecursos sends the same showRecursosScene message as the orientacion button,
			// and both go to the controller.
			Button("cerrarRecursos", controller, "showRecursosScene", script.recursosScene, 300, 250);
			script.botonesRecursos = new List<GameObject>();
			// Three self-targeted buttons sit at local y 100, 0 and -100 under recursos. Each has
			// a ResourcesGoScript and a text named nombre, and they join botonesRecursos in order.
			for (int i = 1; i <= 3; i++)
			{
				GameObject recurso = SelfButton("recurso" + i, "goTo", script.recursosScene, 0, 200 - i * 100);
				Add<ResourcesGoScript>(recurso);
				Text("nombre", recurso, 100, 0);
				script.botonesRecursos.Add(recurso);
			}
			// Deactivated last, after its buttons exist, so the whole panel starts hidden.
			script.recursosScene.SetActive(false);

			script.infoScreen = Obj("infoScreen", null, 512, 384);
			InfoScreenScript info = Add<InfoScreenScript>(script.infoScreen);
			info.fondoBlanco = Add<tk2dSlicedSprite>(Obj("fondoBlanco", script.infoScreen));
			info.placeholder = Sprite("infoImagen", script.infoScreen);
			// As with recursos, the open and close buttons both send toogleInfoScreen to the
			// controller.
			Button("cerrarInfo", controller, "toogleInfoScreen", script.infoScreen, 300, 250);
			script.infoScreen.SetActive(false);
		}

		/// <summary>The worksheet selector: a thumbnail a sheet (three in each unit's fichas/info.plist).</summary>
		static void FichasSelector()
		{
			// Thumbnails land at x 200, 400 and 600 on y 384. Each holds a numero text showing 1,
			// 2 or 3 and an imagen SpriteRenderer. Because these children share names across the
			// three, Host.Find reaches one of them only as numero#N or imagen#N.
			for (int i = 1; i <= 3; i++)
			{
				GameObject ficha = SelfButton("ficha" + i, "goToFicha", null, 200 * i, 384);
				PlaceHolderScripd script = Add<PlaceHolderScripd>(ficha);
				script.numero = Text("numero", ficha, 0, -80, i.ToString());
				script.imgen = Add<SpriteRenderer>(Obj("imagen", ficha));
			}
		}
	}
}
