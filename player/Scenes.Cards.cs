// The cards' scenes: the notebook browser, the card prefab builders, the Trazo card and the plain card viewer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void AddCards(Dictionary<string, Action> scenes)
		{
			scenes["SelectorCuadernosControllerScript"] = SelectorCuadernosControllerScript;
			scenes["CardsController"] = () => CardsScene(Add<CardsController>(Obj("CardsController")));
			scenes["SMCardsController"] = () => CardsScene(Add<SMCardsController>(Obj("SMCardsController")));
			scenes["Trazo"] = Trazo;
			scenes["GeneralControllerScript"] = GeneralControllerScript;
		}

		/// <summary>Holds the prefabs: they stay active, as prefab assets are, but nothing under it runs.</summary>
		static GameObject Prefabs()
		{
			GameObject holder = Obj("Prefabs");
			holder.SetActive(false);
			return holder;
		}

		/// <summary>A card tile: a press opens its card.</summary>
		static CardItemController CardItem(string name, GameObject parent)
		{
			CardItemController item = Add<CardItemController>(Item(name, null, "clickCard", parent).gameObject);
			item.GetComponent<tk2dUIItem>().sendMessageTarget = item.gameObject;
			return item;
		}

		static void SelectorCuadernosControllerScript()
		{
			GameObject controller = Obj("SelectorCuadernos");
			SelectorCuadernosControllerScript script = Add<SelectorCuadernosControllerScript>(controller);
			script.title = Text("title", null, 512, 730);
			CardItemController item = CardItem("placeholder", Prefabs());
			item.name = Text("name", item.gameObject, 0, -140);
			item.cardSprite = Sprite("cardSprite", item.gameObject);
			script.placeholder = item.gameObject;
			script.manualScrollableArea = Add<tk2dUIScrollableArea>(Obj("scrollableArea"));
			script.manualScrollableArea.contentContainer = Obj("content", script.manualScrollableArea.gameObject);
			Button("atras", controller, "atras", null, 40, 730);
		}

		static void CardsScene(CardsController script)
		{
			GameObject card = CardItem("CardPrefab", Prefabs()).gameObject;
			Add<BoxCollider>(Sprite("sprBackground", card).gameObject);
			Resources.Registered["Prefabs/Cards/CardPrefab"] = card;
			string[] pasos = { "createAtlas", "createCards", "createCardsPrefabs" };
			for (int i = 0; i < pasos.Length; i++) Button(pasos[i], script.gameObject, pasos[i], null, 200 + i * 300, 100);
		}

		/// <summary>What the card viewer base reads: the info box, the counter, the sounds and the back button.</summary>
		static void Viewer(ViewerController script)
		{
			script.controller = script.gameObject;
			script.infoBoxPrefab = Item("infoBox", script.gameObject, "clickInfoBox", null, 512, 384).gameObject;
			script.counterPrefab = Sprite("counter", null, 900, 700).gameObject;
			script.audioSourceSuccess = Audio("audioSuccess", script.gameObject, "success");
			script.audioSourceFail = Audio("audioFail", script.gameObject, "fail");
			script.audioSourceBounce = Audio("audioBounce", script.gameObject, "bounce");
			Button("atras", script.gameObject, "goBack", null, 40, 730);
		}

		static void Trazo()
		{
			TrazoScript script = Add<TrazoScript>(Obj("Trazo"));
			Viewer(script);
			script.sprBackground = Sprite("background", null, 512, 384);
			GameObject prefabs = Prefabs();
			script.celdaBase = Sprite("celdaBase", prefabs).gameObject;
			Add<BoxCollider2D>(Sprite("containerPencil", null, 960, 80).gameObject);

			// The static prefab that initPages places (FreeStaticPrefabScript, its label and its sound).
			tk2dUIItem statico = Item("StaticPrefab", null, "", prefabs);
			statico.sendMessageTarget = statico.gameObject;
			statico.SendMessageOnDownMethodName = "onDown";
			statico.SendMessageOnReleaseMethodName = "onRelease";
			Add<ButtonScript>(statico.gameObject);
			Add<FreeStaticPrefabScript>(statico.gameObject).audioSourceStatic = Audio("audioStatic", statico.gameObject);
			Add<ElementScript>(statico.gameObject).txtLabel = Text("label", statico.gameObject);
			Resources.Registered["Prefabs/Cards/StaticPrefab"] = statico.gameObject;

			// The painter: TrazoController hands its messages to the painter object, which holds the canvas.
			script.painter = Add<TrazoController>(Obj("TrazoController"));
			script.painter.drawTiles = new[] { Sprite("drawTile") };
			script.painter.currentPainter = Painter().gameObject;

			// The success splash (ExitoScript): its image shows, the stars' sound plays and the confetti falls.
			script.exitoPrefab = Exito().gameObject;
		}

		static void GeneralControllerScript()
		{
			GeneralControllerScript script = Add<GeneralControllerScript>(Obj("GeneralController"));
			Viewer(script);
			string[] sonidos = { "playAudioSuccess", "playAudioFail", "playAudioBounce" };
			for (int i = 0; i < sonidos.Length; i++) Button(sonidos[i], script.gameObject, sonidos[i], null, 300 + i * 200, 100);
		}
	}
}
