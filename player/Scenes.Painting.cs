// Tracing and painting scenes: the tracing sheets (TrazoSelector, TrazoViewer, TrazoInteractivoViewer), the paint
// screen (Paint), TrazoController, PaintTouchControl and initPaint.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void AddPainting(Dictionary<string, Action> scenes)
		{
			scenes["TrazoSelector"] = TrazoSelectorScene;
			scenes["TrazoViewer"] = TrazoViewerScene;
			scenes["TrazoInteractivoViewer"] = TrazoInteractivoViewerScene;
			scenes["Paint"] = PaintScene;
			scenes["TrazoController"] = TrazoControllerScene;
			// The MeshRenderer is added to the object before PaintTouchControl itself.
			scenes["PaintTouchControl"] = () => Add<PaintTouchControl>(Add<MeshRenderer>(Obj("PaintTouchControl")).gameObject);
			scenes["initPaint"] = () => Add<initPaint>(Obj("initPaint"));
		}

		/// <summary>The painter over its canvas (Lienzo): a 512 x 384 texture over the 1024 x 768 screen, two pixels a
		/// texel, clear in the background colour.</summary>
		static PaintToolController Painter()
		{
			GameObject lienzo = Obj("Lienzo", null, 512, 384);
			lienzo.transform.localScale = new Vector3(1024, 768, 1);
			var texture = new Texture2D(512, 384);
			// That is 512 * 384 = 196,608 pixels, each white with alpha 0.
			texture.SetPixels32(Enumerable.Repeat(new Color32(255, 255, 255, 0), 512 * 384).ToArray());
			// The texture becomes the canvas material's main texture. PaintScene later reads it
			// back from this same renderer.
			Add<MeshRenderer>(lienzo).material.mainTexture = texture;
			// The painter is a separate root object. It reaches its canvas only through Lienzo.
			PaintToolController painter = Add<PaintToolController>(Obj("Painter"));
			painter.Lienzo = lienzo.transform;
			return painter;
		}

		static ControllerPaintMenu PaintMenu(GameObject painter)
		{
			// Each menu gets one draw tile and the painter object it drives.
			ControllerPaintMenu menu = Add<ControllerPaintMenu>(Obj("PaintMenu"));
			menu.Painter = painter;
			menu.drawTiles = new[] { Sprite("tile") };
			return menu;
		}

		static void TrazoSelectorScene()
		{
			TrazosSelectorScript script = Add<TrazosSelectorScript>(Obj("TrazosSelector"));
			// The thumbnail template sends goToTrazo to itself. TrazoMiniScript keeps the button's
			// own tk2dSprite, and the template is switched off once it is set up.
			GameObject mini = SelfButton("miniatura", "goToTrazo");
			Add<TrazoMiniScript>(mini).miniatura = mini.GetComponent<tk2dSprite>();
			mini.SetActive(false);
			script.miniatura = mini;
			BackButton("atras");
		}

		/// <summary>Built after the viewer, so that the viewer allows or stops drawing before the painter reads a
		/// touch. What both tracing viewers read: painter, menu, hand, success object, the hit's sound and
		/// particles, the resume marker and the sheet's image.</summary>
		static (GameObject, ControllerPaintMenu, GameObject, GameObject, GameObject, GameObject, GameObject) TracingSheet()
		{
			// mano, exito and ultimoPunto are all made here and start hidden.
			GameObject painter = Painter().gameObject;
			GameObject mano = Sprite("mano").gameObject, exito = Sprite("exito", null, 512, 384).gameObject, punto = Sprite("ultimoPunto").gameObject;
			mano.SetActive(false);
			exito.SetActive(false);
			punto.SetActive(false);
			// The acierto object carries both an audio source and a ParticleSystem, so one object
			// holds the hit's sound and particles.
			GameObject acierto = Audio("acierto", null, "acierto").gameObject;
			Add<ParticleSystem>(acierto);
			// Both viewers deconstruct this tuple by position into painter, menu, mano, exito,
			// acierto, ultimoPunto and placeholder, so its order must stay as it is. The
			// placeholder is a root object with a plain SpriteRenderer.
			return (painter, PaintMenu(painter), mano, exito, acierto, punto, Add<SpriteRenderer>(Obj("placeholder")).gameObject);
		}

		static void TrazoViewerScene()
		{
			GameObject viewer = Obj("TrazosViewer");
			// Called after the viewer's Obj, as TracingSheet's summary needs. The viewer script is
			// added only after the sheet exists.
			var sheet = TracingSheet();
			TrazosViewerScript v = Add<TrazosViewerScript>(viewer);
			(v.painter, v.menu, v.mano, v.exito, v.acierto, v.ultimoPunto, v.placeholder) = sheet;
			Button("atrasFicha", v.gameObject, "atrasFicha", null, 40, 730);
		}

		static void TrazoInteractivoViewerScene()
		{
			GameObject viewer = Obj("TrazosInteractivaViewer");
			var sheet = TracingSheet();
			TrazosInteractivaViewerScript v = Add<TrazosInteractivaViewerScript>(viewer);
			(v.painter, v.menu, v.mano, v.exito, v.acierto, v.ultimoPunto, v.placeholder) = sheet;
			v.titulo = Text("titulo", null, 512, 730);
			Button("atrasFicha", v.gameObject, "atrasFicha", null, 40, 730);
			// This viewer builds its own info box rather than calling InfoBox. Box is a button
			// that sends hideInfoBox to the viewer, nothing is scaled to zero, and the background
			// has no collider or item.
			GameObject box = Obj("InfoBox", null, 512, 384);
			v.info = Add<InfoBoxScript>(box);
			GameObject inner = Button("Box", v.gameObject, "hideInfoBox", box).gameObject;
			v.info.txtTitle = Text("txtTitle", inner, 0, 100);
			v.info.txtDescription = Text("txtDescription", inner);
			v.info.sprLayerBackground = Add<tk2dTiledSprite>(Obj("fondoInfo", box));
			v.info.audioSourceInfoBox = Audio("audioInfoBox", box);
			v.info.audioInstruccionesFicha = Audio("audioInstrucciones", box);
			v.info.audioShow = new AudioClip { name = "infoShow" };
			v.info.audioHide = new AudioClip { name = "infoHide" };
			// Hidden only after all its parts exist.
			box.SetActive(false);
		}

		/// <summary>
		/// Eleven colour names. Each becomes both a button name and the end of that button's
		/// message, so Rojo sends selectPencilColorRojo.
		/// </summary>
		static readonly string[] colores = { "Gris", "Negro", "Naranja", "Marron", "Rojo", "Amarillo", "Celeste", "Verde", "Azul", "Rosa", "Morado" };

		static void PaintScene()
		{
			PaintToolController painter = Painter();
			ControllerPaintMenu menu = PaintMenu(painter.gameObject);
			GameObject tools = Obj("Menu", null, 40, 384);
			// Six tool buttons run down Menu from local y 250 to -250, each sending its own name
			// to the paint menu. deshacer sits below them at -350 and sends UnDoTexture to the
			// painter instead.
			string[] botones = { "Click_btnRotu", "Click_btnPencil", "Click_btnWax", "Click_btnEraser", "Click_btnSticker", "Click_btnBg" };
			for (int i = 0; i < botones.Length; i++) Button(botones[i], menu.gameObject, botones[i], tools, 0, 250 - i * 100);
			Button("deshacer", painter.gameObject, "UnDoTexture", tools, 0, -350);

			GameObject detail = Obj("RotuMenu", null, 984, 384);
			PaintToolDetail d = Add<PaintToolDetail>(detail);
			// toolbox links the detail panel back to the paint menu. The colour buttons go in the
			// panel's middle column, from Gris at y 300 down to Morado at y -200.
			d.toolbox = menu.gameObject;
			// The colours stand 50 apart: each takes the touches on its own 50 x 50.
			for (int i = 0; i < colores.Length; i++) Button(colores[i], detail, "selectPencilColor" + colores[i], detail, 0, 300 - i * 50).GetComponent<BoxCollider>().size = new Vector3(50, 50, 0);
			// Each tip button carries its Sel marker as a child. Only mediaSel is left active, so
			// the medium tip starts marked.
			d.finaSel = Sprite("finaSel", Button("fina", detail, "selectSmallTipPen", detail, -60, 300).gameObject).gameObject;
			d.mediaSel = Sprite("mediaSel", Button("media", detail, "selectMediumTipPen", detail, -60, 200).gameObject).gameObject;
			d.gordaSel = Sprite("gordaSel", Button("gorda", detail, "selectBigTipPen", detail, -60, 100).gameObject).gameObject;
			d.finaSel.SetActive(false);
			d.gordaSel.SetActive(false);
			d.gomaBtn = Button("goma", detail, "goma", detail, -60, 0).gameObject;
			Button("borrarTodo", detail, "borrarTodo", detail, -60, -100);

			// The cera and borrador items below send one message on down (enableWaxBrush or
			// enableEraserBrush) and another as their item message (SetPainterToBrush or
			// SetPainterToEraser), all to this relay.
			PaintController relay = Add<PaintController>(Obj("PaintController"));
			relay.Painter = painter.gameObject;
			relay.WaxBrush = Sprite("WaxBrush").gameObject;
			relay.EraserBrush = Sprite("EraserBrush").gameObject;
			Item("cera", relay.gameObject, "SetPainterToBrush", tools, 80, 250).SendMessageOnDownMethodName = "enableWaxBrush";
			Item("borrador", relay.gameObject, "SetPainterToEraser", tools, 80, 150).SendMessageOnDownMethodName = "enableEraserBrush";

			tk2dSprite fondo = Sprite("fondo", null, 512, 384);
			GameObject bgMenu = Obj("BgMenu", null, 300, 40);
			// Three background buttons sit at x 100, 200 and 300 under BgMenu. All point at the
			// one fondo sprite, with spriteID 41, 42 and 43.
			for (int i = 1; i <= 3; i++)
			{
				Paint_bg_item_Script bg = Add<Paint_bg_item_Script>(SelfButton("fondo" + i, "click", bgMenu, i * 100, 0));
				bg.backgroundSprite = fondo;
				bg.spriteID = 40 + i;
			}

			// The sticker sprite holds its own Sticker component and a Delete child that sends
			// DeleteSticker to it. The whole sticker starts hidden.
			tk2dSprite s = Sprite("Sticker", null, 512, 400);
			Sticker sticker = Add<Sticker>(s.gameObject);
			sticker.ImageSprite = s;
			sticker.viewCamera = Camera.main;
			sticker.Painter = painter.gameObject;
			Button("Delete", s.gameObject, "DeleteSticker", s.gameObject);
			s.gameObject.SetActive(false);
			GameObject stickerMenu = Obj("StickerMenu", null, 700, 40);
			tk2dButton item = Button("sticker1", null, "", stickerMenu);
			Sticker_MenuItem menuItem = Add<Sticker_MenuItem>(item.gameObject);
			menuItem.ItemSprite = item.GetComponent<tk2dSprite>();
			// Program sets streamingAssetsPath to the full path of StreamingAssets, so this is a
			// file URL to stickers/sticker1.png under that folder.
			menuItem.Path = "file://" + Application.streamingAssetsPath + "/stickers/sticker1.png";
			menuItem.Sticker = s.transform;
			menuItem.CPMenu = menu;

			HiResScreenShots shots = Add<HiResScreenShots>(Obj("HiResScreenShots"));
			// The cast holds because Painter set this renderer's mainTexture to a Texture2D.
			shots.texture = (Texture2D)painter.Lienzo.GetComponent<Renderer>().material.mainTexture;
			(shots.go_Menu, shots.go_RotuMenu, shots.go_StickerMenu, shots.go_BgMenu) = (tools, detail, stickerMenu, bgMenu);
			(shots.go_PencilMenu, shots.go_WaxMenu, shots.go_EraserMenu) = (Obj("PencilMenu"), Obj("WaxMenu"), Obj("EraserMenu"));
			// The Pencil, Wax and Eraser menus are passed as fresh empty objects. Back sends
			// gotoBack to the painter, and the camera button sends TakeHiResShot to
			// HiResScreenShots.
			shots.backButton = Button("atras", painter.gameObject, "gotoBack", null, 40, 730).gameObject;
			shots.cameraButton = Button("camara", shots.gameObject, "TakeHiResShot", null, 984, 730).gameObject;
		}

		static void TrazoControllerScene()
		{
			PaintToolController painter = Painter();
			TrazoController c = Add<TrazoController>(Obj("TrazoController"));
			c.currentPainter = painter.gameObject;
			c.drawTiles = new[] { Sprite("tile") };
			string[] botones = { "Click_btnRotu", "Click_btnPencil", "Click_btnWax", "Click_btnEraser", "Click_SmallEraser", "Click_Clear", "UnDo",
				"ShowDraw", "selectBigTip", "selectSmallTipPen", "selectBigTipWax", "selectPencil", "addNewPainter" };
			// Thirteen buttons go in a row at y 40, with x = 40 + i * 75, so from 40 to 940. Each
			// is named after the message it sends to the TrazoController.
			for (int i = 0; i < botones.Length; i++) Button(botones[i], c.gameObject, botones[i], null, 40 + i * 75, 40);
		}
	}
}
