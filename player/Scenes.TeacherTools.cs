// The teacher tools' scenes: the handwriting-sheet maker (CreateTextScene) and the pupils' photo cards (AlumnosScene).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Build in Scenes.cs finds these scenes by name. Setting the table by key replaces any
		/// scene already stored under the same name instead of throwing.
		/// </summary>
		static partial void AddTeacherTools(Dictionary<string, Action> scenes)
		{
			scenes["CreateTextScene"] = CreateTextScene;
			scenes["AlumnosScene"] = AlumnosScene;
		}

		static void CreateTextScene()
		{
			// The controller is the message target for the font group and both buttons, so
			// "fontSelected", "refresh" and "createText" go to CreateFichaScript. The size and
			// ruling groups get a null target and an empty message.
			GameObject controller = Obj("CreateFicha");
			CreateFichaScript script = Add<CreateFichaScript>(controller);
			// Each text field is stored twice: once as the input and once as the "label" child
			// that TextInput makes, so both fields point into the same object.
			script.titulo2 = TextInput("titulo", null, 512, 650);
			script.titulo = script.titulo2.inputLabel;
			script.texto2 = TextInput("texto", null, 512, 550);
			script.texto = script.texto2.inputLabel;
			// Groups sit at x 0 and their buttons start at x 300 in steps of 200, so "escolar"
			// lands at 300 and "imprenta" at 500, both at y 450.
			script.fuenteTipo = ToggleGroup("fuente", controller, "fontSelected", 450, "escolar", "imprenta");
			script.tamanyo = ToggleGroup("tamanyo", null, "", 350, "pequenyo", "mediano", "grande");
			script.tipoPauta = ToggleGroup("pauta", null, "", 250, "pauta0", "pauta1", "pauta2");
			// The dotted option is a single toggle control outside any group, so ToggleGroup's
			// first-on step does not touch it.
			script.tipoPunteada = Toggle<tk2dUIToggleControl>("punteada", null, 512, 150);
			Button("refresh", controller, "refresh", null, 600, 60);
			Button("createText", controller, "createText", null, 800, 60);
			BackButton("atras");
		}

		static void AlumnosScene()
		{
			GameObject controller = Obj("AlumnosController");
			AlumnosControllerScript script = Add<AlumnosControllerScript>(controller);
			Add<FileBrowser>(controller);
			script.titulo = Text("titulo", null, 512, 700);
			Button("addJugador", controller, "addJugador", null, 400, 60);
			script.borrarBtn = Button("borrar", controller, "goToDelete", null, 600, 60).gameObject;
			script.imprimirBtn = Button("imprimir", controller, "imprimirPussed", null, 800, 60).gameObject;
			// This object only groups the delete-confirm pair. The pair's buttons still send to
			// the controller, since target and parent are separate arguments.
			script.botoneraControl = Obj("botoneraControl");
			Button("aceptarSeleccion", controller, "goToDeleteOK", script.botoneraControl, 600, 60);
			Button("cancelarSeleccion", controller, "cancelar", script.botoneraControl, 800, 60);

			script.modificarScreen = Obj("modificarScreen", null, 512, 384);
			script.input = TextInput("nombreAlumno", script.modificarScreen, 0, 120);
			script.nombreEditar = script.input.inputLabel;
			script.placeholder = Sprite("placeholder", script.modificarScreen);
			script.anyadirBtn = Button("elegirFoto", controller, "showFileBrowser", script.modificarScreen, 0, -120).gameObject;
			script.aceptarBtn = Button("guardar", controller, "save", script.modificarScreen, 150, -200).gameObject;
			script.cancelarBtn = Button("cerrar", controller, "close", script.modificarScreen, -150, -200).gameObject;
			// The edit screen is hidden only after all its children are built, so the whole
			// subtree starts hidden until the script turns it on.
			script.modificarScreen.SetActive(false);

			script.manualScrollableArea = Add<tk2dUIScrollableArea>(Obj("scrollableArea"));
			script.manualScrollableArea.contentContainer = Obj("contentContainer", script.manualScrollableArea.gameObject);

			// The pupil's tile: a click selects it (in a mode), its edit button opens it in modificarScreen.
			tk2dButton tile = Button("prefab", null, "seleccionar");
			// Button set the target to the null it was given. Pointing it back at the tile sends
			// "seleccionar" to the tile's own components, including the AlumnoPrefabScript added
			// next.
			tile.targetObject = tile.gameObject;
			AlumnoPrefabScript alumno = Add<AlumnoPrefabScript>(tile.gameObject);
			alumno.parent = script;
			// The edit button is a child of the tile at (60, -40). It also targets the tile, so
			// "modificar" reaches the same AlumnoPrefabScript.
			alumno.addButton = Button("editar", tile.gameObject, "modificar", tile.gameObject, 60, -40).gameObject;
			alumno.deleteImage = Sprite("deleteImage", tile.gameObject).gameObject;
			alumno.nombre = Text("nombre", tile.gameObject, 0, -40);
			alumno.imgen = Add<SpriteRenderer>(Obj("imgen", tile.gameObject));
			script.prefab = tile.gameObject;
			// The tile serves only as a template in script.prefab and stays inactive here.
			tile.gameObject.SetActive(false);
			BackButton("atras");
		}

		/// <summary>A tk2d text input with its label, which shows what was typed.</summary>
		static tk2dUITextInput TextInput(string name, GameObject parent, float x, float y)
		{
			tk2dUITextInput input = Add<tk2dUITextInput>(Obj(name, parent, x, y));
			// The label is a child at the input's own origin and starts with empty text.
			input.inputLabel = Text("label", input.gameObject);
			return input;
		}

		/// <summary>A toggle button on a clickable UI item.</summary>
		static T Toggle<T>(string name, GameObject parent, float x, float y) where T : tk2dUIToggleButton
		{
			// The item gets a null target and an empty message, so it sends nothing itself. The
			// toggle is tied to it through uiItem.
			tk2dUIItem item = Item(name, null, "", parent, x, y);
			T toggle = Add<T>(item.gameObject);
			toggle.uiItem = item;
			return toggle;
		}

		/// <summary>A toggle group of the named buttons, the first one on; a change is sent as message to target.</summary>
		static tk2dUIToggleButtonGroup ToggleGroup(string name, GameObject target, string message, float y, params string[] buttons)
		{
			tk2dUIToggleButtonGroup group = Add<tk2dUIToggleButtonGroup>(Obj(name, null, 0, y));
			group.sendMessageTarget = target;
			group.SendMessageOnChangeMethodName = message;
			// The Select index sets each position: for "pauta0", "pauta1" and "pauta2" the x
			// values are 300, 500 and 700 inside the group.
			group.toggleBtns = buttons.Select((b, i) => Toggle<tk2dUIToggleButton>(b, group.gameObject, 300 + i * 200, 0)).ToArray();
			foreach (tk2dUIToggleButton b in group.toggleBtns) b.isInToggleGroup = true;
			// Every button is marked as grouped before the first is switched on. With no names
			// given, toggleBtns is empty and this index throws IndexOutOfRangeException.
			group.toggleBtns[0].IsOn = true;
			return group;
		}
	}
}
