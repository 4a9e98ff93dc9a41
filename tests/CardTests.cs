/*
 * Drives the notebook browser and the card scenes it opens through Play sessions that take clicks,
 * touches, waits and scene loads as text commands, then checks the active scene, objects found by
 * path and the Play's output log. Some tests build their own notebooks as plists in a temporary
 * streaming assets folder, set GameState's current notebook and clear the static
 * NotebooksController.notebookList so that a list from one test does not carry into another. The
 * Trazo tests trace strokes over grid cells and count the fail sound in the output.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CardTests
{
	// The Trazo card's strokes, cells of 100 from their lower-left corners: group 1 has one stroke, group 2 two.
	const string Group1 = "touch 150 550 150 450 150 350", Group2Top = "touch 350 550 450 550 550 550", Group2Bottom = "touch 350 350 450 350 550 350";

	/// <summary>
	/// Starts the browser and lets 0.2 s of play time pass; the tests that reload this scene wait
	/// the same before they click a card.
	/// </summary>
	static Play Browser() => new Play("SelectorCuadernosControllerScript").Do("wait 0.2");

	/// <summary>The Trazo card, opened from the browser, its info box closed.</summary>
	static Play Trazo() => Browser().Do("click placeholder(Clone)", "wait 0.3", "click infoBox");

	/// <summary>
	/// Regex.Escape makes the text match literally. The output keeps everything logged since the
	/// Play began, so a count taken after later steps still includes earlier sounds.
	/// </summary>
	static int Count(Play play, string text) => Regex.Matches(play.Output, Regex.Escape(text)).Count;

	[Fact]
	public void BrowserShowsTheNotebookCardsAndOpensTheSceneOfEach()
	{
		using var play = Browser();
		Assert.Equal("Cuaderno 1", Play.Get<tk2dTextMesh>("title").text);
		// Clones share one name; a "#2" suffix in a command picks the second of them, here the
		// MEMORIA card.
		var items = Engine.Objects.Where(o => o.name == "placeholder(Clone)").Select(o => o.GetComponent<CardItemController>()).ToList();
		Assert.Equal(new[] { "TRAZOS", "MEMORIA", "PINTAR" }, items.Select(i => i.name.text));
		Assert.All(items, i => Assert.Equal(200, i.cardSprite.CurrentSprite.size.x));
		play.Do("click placeholder(Clone)#2", "wait 0.3");
		Assert.Contains("Memory is not in this code", play.Output);
		// Reloading the scene with "scene" is how the test returns to the browser after each card
		// opens another scene.
		play.Do("scene SelectorCuadernosControllerScript", "click atras");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
		play.Do("scene SelectorCuadernosControllerScript", "wait 0.2", "click placeholder(Clone)", "wait 0.3");
		Assert.Equal("Trazo", Engine.ActiveScene);
		// This point falls on the third card, PINTAR, which opens Paint.
		play.Do("scene SelectorCuadernosControllerScript", "wait 0.2", "touch 622 571", "wait 0.3");
		Assert.Equal("Paint", Engine.ActiveScene);
	}

	/// <summary>A card of a notebook's plist, titled by its folder.</summary>
	static string Card(string folder, string type, string extra = "") =>
		$"<dict><key>FolderName</key><string>{folder}</string><key>Type</key><string>{type}</string>{extra}<key>Title</key><dict><key>ES</key><string>{folder}</string></dict></dict>";

	/// <summary>A run on a data folder of its own that holds the given notebooks, one of them chosen.</summary>
	static Play Notebooks(string chosen, params (string Id, string Cards)[] notebooks)
	{
		var play = new Play();
		// Every file the run reads from streamingAssetsPath now comes from this empty temporary
		// folder, under cuadernos/<id>/<id>.plist for each notebook.
		Application.streamingAssetsPath = Directory.CreateTempSubdirectory("garbenor").FullName;
		foreach (var (id, cards) in notebooks)
			File.WriteAllText(Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "cuadernos", id)).FullName + "/" + id + ".plist",
				$"<plist version=\"1.0\"><dict><key>title</key><dict><key>ES</key><string>{id}</string></dict><key>cards</key><array>{cards}</array></dict></plist>");
		// The static list is cleared so that the browser builds it again from the new folder and
		// not from a cached one.
		NotebooksController.notebookList = null;
		GameState.Instance.CurrentNotebookCode = chosen;
		return play;
	}

	[Fact]
	public void BrowserShowsTheChosenOfTwoNotebooks()
	{
		// Each notebook's title is its id, so the title shows which of the two notebooks was
		// chosen.
		using var play = Notebooks("C00002", ("C00001", Card("C00001F01", "Memory")), ("C00002", Card("C00002F01", "Memory")));
		play.Do("scene SelectorCuadernosControllerScript", "wait 0.2");
		// The list is cleared before the asserts, because a failing assert would throw and skip
		// any later clearing.
		NotebooksController.notebookList = null;
		Assert.Equal("C00002", Play.Get<tk2dTextMesh>("title").text);
		Assert.Equal("C00002F01", Play.Get<tk2dTextMesh>("placeholder(Clone)/name").text);
	}

	[Fact]
	public void BrowserOpensAnOrderedDragCardInTheOrderedScene()
	{
		// Only the first card has HasOrder set to true, so the two cards show which scene each
		// kind of Arrastre card opens.
		using var play = Notebooks("C00001", ("C00001", Card("C00001F01", "Arrastre", "<key>HasOrder</key><true/>") + Card("C00001F02", "Arrastre")));
		play.Do("scene SelectorCuadernosControllerScript", "wait 0.2", "click placeholder(Clone)", "wait 0.3");
		// The scene name is saved before the browser is loaded again for the second card.
		string ordenada = Engine.ActiveScene;
		play.Do("scene SelectorCuadernosControllerScript", "wait 0.2", "click placeholder(Clone)#2", "wait 0.3");
		NotebooksController.notebookList = null;
		Assert.Equal("SeleccionArrastreOrdenadoInternacional", ordenada);
		Assert.Equal("Arrastre", Engine.ActiveScene);
	}

	[Theory]
	[InlineData("CardsController")]
	[InlineData("SMCardsController")]
	public void CardsControllersMakeOneHiddenPrefabPerCardThatOpensIt(string scene)
	{
		// The notebook code is set before the Play is made, so the scene already has it when it
		// starts.
		GameState.Instance.CurrentNotebookCode = "C00001";
		using var play = new Play(scene);
		// The three clicks go in this order: atlas, then cards, then prefabs.
		play.Do("click createAtlas", "click createCards", "click createCardsPrefabs");
		var cards = Engine.Objects.Where(o => o.name == "CardPrefab(Clone)").ToList();
		Assert.Equal(new[] { "C00001F01", "C00001F02", "C00001F03" }, cards.Select(c => c.transform.Find("sprBackground").GetComponent<tk2dSprite>().CurrentSprite.name));
		// Every prefab starts hidden at a scale of zero, yet a click on one still opens its card.
		Assert.All(cards, c => Assert.Equal(Vector3.zero, c.transform.localScale));
		play.Do("click CardPrefab(Clone)#2", "wait 0.3");
		Assert.Equal("Memory", Engine.ActiveScene);
	}

	[Fact]
	public void TrazoCardCountsStrokesFailsAWrongOneAndEndsWithThreeStars()
	{
		using var play = Trazo();
		Assert.Null(Play.Find("counter"));
		Assert.Equal("fondo", Play.Get<tk2dSprite>("background").CurrentSprite.name);
		Texture2D canvas = (Texture2D)Play.Find("Lienzo").GetComponent<Renderer>().material.mainTexture;
		Color32[] before = canvas.GetPixels32();
		// This stroke jumps from the column at x 150 to x 350 and back. It must leave the canvas
		// pixels unchanged and play the fail sound once.
		play.Do("touch 150 550 350 450 150 350");
		Assert.Equal(before, canvas.GetPixels32());
		Assert.Equal(1, Count(play, "audioFail plays fail"));
		play.Do(Group1);
		Assert.NotEqual(before, canvas.GetPixels32());
		play.Do(Group2Top, Group2Bottom);
		// Right after the last stroke the success prefab is not there yet; it shows only after 2
		// s, and the three-star sound follows 1.5 s later.
		Assert.Null(Play.Find("Exito/exitoPrefab"));
		play.Do("wait 2");
		Assert.NotNull(Play.Find("Exito/exitoPrefab"));
		play.Do("wait 1.5");
		Assert.Contains("audioExito plays 3estrellas", play.Output);
		play.Do("click atras");
		Assert.Equal("SelectorCuadernosControllerScript", Engine.ActiveScene);
	}

	[Fact]
	public void TrazoCellsTakeTheirEdgesAndNothingPast()
	{
		using var play = Trazo();
		// Cells are 100 wide from x 100, so x 201 lies just past the first column's cell and the
		// stroke fails.
		play.Do("touch 201 550 150 450 150 350");
		Assert.Equal(1, Count(play, "audioFail plays fail"));
		// These strokes run along the cell edges (x 100, 200 and 300, y 600 and 300). They are
		// accepted and add no fail, so an edge counts as part of its cell.
		play.Do("touch 200 600 100 400 200 300", "touch 300 500 400 600 600 500", "touch 300 300 450 400 500 350", "wait 2");
		Assert.Equal(1, Count(play, "audioFail plays fail"));
		Assert.NotNull(Play.Find("Exito/exitoPrefab"));
	}

	[Fact]
	public void TrazoGroupTakesOnlyItsOwnStrokesUntilItIsDone()
	{
		using var play = Trazo();
		// Group2Top comes before group 1 is done, so it fails. Group1 itself is then accepted.
		play.Do(Group2Top, Group1);
		Assert.Equal(1, Count(play, "audioFail plays fail"));
		// Drawing Group1 again after it is done adds no fail, and the card still ends in success.
		play.Do(Group2Bottom, Group1, "wait 2");
		Assert.Equal(1, Count(play, "audioFail plays fail"));
		Assert.NotNull(Play.Find("Exito/exitoPrefab"));
	}

	[Fact]
	public void TrazoSecondGameOverDoesNotShowTheSplashAgain()
	{
		using var play = Trazo();
		play.Do(Group1, Group2Top, Group2Bottom, "wait 2");
		// A second game over is raised and cleared again; the three-star sound must still have
		// played only once.
		GameState.Instance.setGameOver(true);
		play.Do("wait 2");
		GameState.Instance.setGameOver(false);
		Assert.Equal(1, Count(play, "plays 3estrellas"));
	}

	[Fact]
	public void StaticsStandAtTheirPlaceWithTheirLabelsAndPlayTheirSound()
	{
		using var play = Trazo();
		Assert.Equal(new Vector3(800, 550, 0), Play.Find("sol").transform.position);
		Assert.Equal(-2, Play.Get<tk2dSprite>("sol").SortingOrder);
		tk2dTextMesh sol = Play.Get<tk2dTextMesh>("sol/label"), luna = Play.Get<tk2dTextMesh>("luna/label");
		// The tuples compare text, anchor and local position in one assert.
		Assert.Equal(("Sol", TextAnchor.MiddleLeft, new Vector3(-60, 40, 0)), (sol.text, sol.anchor, sol.transform.localPosition));
		Assert.Equal(("Luna", TextAnchor.MiddleRight, new Vector3(45, 0, 0)), (luna.text, luna.anchor, luna.transform.localPosition));
		play.Do("click sol");
		Assert.Contains("audioStatic plays sol", play.Output);
	}

	[Fact]
	public void GeneralControllerPlaysItsSoundsHidesItsInfoBoxAndGoesBack()
	{
		// ActiveUserLesson is set to -1 before the scene starts.
		GameState.Instance.ActiveUserLesson = -1;
		using var play = new Play("GeneralControllerScript");
		play.Do("click playAudioSuccess", "click playAudioFail", "click playAudioBounce", "click infoBox");
		// Carriage returns are removed so that the line breaks match on any platform; each sound
		// line after the first carries the "sound: " prefix.
		Assert.Contains("audioSuccess plays success\nsound: audioFail plays fail\nsound: audioBounce plays bounce", play.Output.Replace("\r", ""));
		Assert.Null(Play.Find("infoBox"));
		play.Do("click atras");
		Assert.Equal("SelectorCuadernosControllerScript", Engine.ActiveScene);
	}
}
