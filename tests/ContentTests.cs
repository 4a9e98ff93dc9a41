/*
 * Runs the content scenes (dictionary, pictograms, stories, book strips, worksheet selector and
 * worksheet viewer) through Play sessions. It checks sprite names, texts, sprite ids, colours,
 * scene changes and the URLs recorded in Application.OpenedUrls. GameState's unit and lesson are
 * set before each Play is made. Named counts only objects active in the hierarchy, so hidden or
 * closed objects drop out. One test points streamingAssetsPath at a temporary folder that holds
 * only two copied plists.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ContentTests
{
	/// <summary>
	/// Only objects active in the hierarchy count, so a hidden clone is left out of lengths and
	/// sequences.
	/// </summary>
	static GameObject[] Named(string name) => Engine.Objects.Where(o => o.activeInHierarchy && o.name == name).ToArray();
	static string SpriteOf(string name) => Play.Get<tk2dSprite>(name).CurrentSprite.name;
	static string Url(string relative) => "file:///" + Application.streamingAssetsPath + relative;

	/// <summary>Opens the worksheet viewer of unit 1 at that sheet.</summary>
	static Play Visor(int ficha)
	{
		GameState.Instance.ActiveUserUnit = 1;
		GameState.Instance.ActiveUserLesson = ficha;
		return new Play("VisorFichasScene");
	}

	[Fact]
	public void DiccionarioLetterShowsItsTilesAndATileOpensItsWordCard()
	{
		using var play = new Play("DiccionarioScene");
		Assert.Equal(27, Named("letra(Clone)").Length);
		Assert.Equal(new[] { "a_01", "a_02" }, Named("imagenesLetra(Clone)").Select(t => t.GetComponent<tk2dSprite>().CurrentSprite.name));
		// The fifteenth letter tile shows the N2 letter. Its first image tile opens the card for
		// the word ÑU and plays its sound.
		play.Do("click letra(Clone)#15", "click imagenesLetra(Clone)");
		Assert.Equal("N2_big", SpriteOf("letraGrande"));
		Assert.Equal("n2_01", SpriteOf("mostrarLetra/imagen"));
		Assert.Equal("ÑU", Play.Get<tk2dTextMesh>("mostrarLetra/palabra").text);
		Assert.Contains("sound: letraAudio plays nu", play.Output);
		play.Do("click cerrar");
		Assert.Null(Play.Find("mostrarLetra"));
		// This point at the top left is the back button that returns to AgeSelector; the other
		// scenes use the same one.
		play.Do("touch 40 730");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
	}

	[Fact]
	public void DiccionarioWordCardWhoseSoundIsMissingOpensWithoutFreezing()
	{
		using var play = new Play();
		string shipped = Application.streamingAssetsPath;
		// Only the two dictionary plists are copied, so the word card opens with no sound file
		// present.
		Application.streamingAssetsPath = Directory.CreateTempSubdirectory("garbenor").FullName;
		foreach (string plist in new[] { "diccionario.plist", "diccionariAudio.plist" })
			File.Copy(Path.Combine(shipped, plist), Path.Combine(Application.streamingAssetsPath, plist));
		play.Do("scene DiccionarioScene");
		// The touch runs on another task and must finish within 5000 ms, so a hang fails the test
		// instead of blocking it.
		Assert.True(Task.Run(() => play.Do("touch 490 461", "wait 0.1")).Wait(5000));
		Assert.Equal("ABEJA", Play.Get<tk2dTextMesh>("mostrarLetra/palabra").text);
		play.Do("click cerrar");
		Assert.Null(Play.Find("mostrarLetra"));
	}

	[Fact]
	public void PictosTileOpensPictureCaptionAndSoundUnlessTheSoundIsOff()
	{
		GameState.Instance.ActiveUserUnit = 1;
		using var play = new Play("PictosScene");
		play.Do("wait 0.5");
		Assert.Equal(new[] { "picto_01", "picto_02", "picto_03" }, Named("imagen").Select(i => i.GetComponent<SpriteRenderer>().sprite.name));
		play.Do("click picto(Clone)#2", "wait 1");
		Assert.Equal("picto_02", Play.Get<SpriteRenderer>("mostrarLetra/imagen").sprite.name);
		Assert.Equal("MI FAMILIA", Play.Get<tk2dTextMesh>("mostrarLetra/texto").text);
		Assert.Contains("sound: sonido plays mi familia", play.Output);
		play.Do("click cerrar", "click toogleSound", "click picto(Clone)#3", "wait 1");
		// The sound toggle shows sprite id 30 when the sound is off and 23 when it is on.
		Assert.Equal(30, Play.Get<tk2dSprite>("toogleSound").spriteId);
		Assert.Equal("MI CASA", Play.Get<tk2dTextMesh>("mostrarLetra/texto").text);
		// With the sound off, the third picture opens its caption but plays nothing.
		Assert.DoesNotContain("plays casa", play.Output);
		play.Do("click toogleSound");
		Assert.Equal(23, Play.Get<tk2dSprite>("toogleSound").spriteId);
		play.Do("touch 40 730");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
	}

	[Fact]
	public void CuentosPagesBetweenItsEndsAndOpensTheVideo()
	{
		GameState.Instance.ActiveUserUnit = 1;
		using var play = new Play("CuentosScene");
		Assert.Equal("1", SpriteOf("cuento"));
		// On the first page the back button is inactive.
		Assert.False(Play.Get<VisorCuentosControllerScript>("VisorCuentos").atrasButton.activeSelf);
		play.Do("click adelante");
		Assert.Equal("2", SpriteOf("cuento"));
		// The frame's x scale changes with the page: 1034 on page 2 and 524 on page 9.
		Assert.Equal(1034, Play.Get<tk2dTiledSprite>("marco").scale.x);
		// Seven more clicks go from page 2 to page 9, the last page, where the forward button is
		// removed.
		for (int i = 0; i < 7; i++) play.Do("click adelante");
		Assert.Equal("9", SpriteOf("cuento"));
		Assert.Equal(524, Play.Get<tk2dTiledSprite>("marco").scale.x);
		Assert.Null(Play.Find("adelante"));
		play.Do("click atras");
		Assert.Equal("8", SpriteOf("cuento"));
		Assert.NotNull(Play.Find("adelante"));
		play.Do("click video");
		// Single asserts that exactly one URL has been opened, the story's video.
		Assert.Equal(Url("/videos/Cuento_1.mp4"), Application.OpenedUrls.Single());
		play.Do("touch 40 730");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
	}

	[Fact]
	public void LibroStripsCycleTheirTenImagesBothWays()
	{
		using var play = new Play("LibroScene");
		// One touch takes strip 3 from 03_01 back to 03_10, wrapping past its start; click up3
		// then wraps it forward from 10 to 01.
		play.Do("touch 900 640", "touch 900 640", "touch 900 360", "touch 900 160");
		Assert.Equal(new[] { "01_03", "02_01", "03_10", "04_01", "05_02" }, Enumerable.Range(1, 5).Select(i => SpriteOf("img" + i)));
		play.Do("click up3");
		Assert.Equal("03_01", SpriteOf("img3"));
		play.Do("touch 40 730");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
	}

	[Fact]
	public void FichasSelectorThumbnailsOpenTheirSheet()
	{
		GameState.Instance.ActiveUserUnit = 1;
		using var play = new Play("SelectorFichasScene");
		Assert.Equal(new[] { "01_min", "02_min", "03_min" }, Named("imagen").Select(i => i.GetComponent<SpriteRenderer>().sprite.name));
		play.Do("click ficha3");
		Assert.Equal("VisorFichasScene", Engine.ActiveScene);
		Assert.Equal("FICHA 3", Play.Get<tk2dTextMesh>("fichaNum").text);
		// The selector opens the viewer at the chosen sheet, number 3.
		Assert.Equal("03", SpriteOf("ficha"));
	}

	[Fact]
	public void VisorFichasShowsSheetBackSideInfoAndResources()
	{
		using var play = Visor(1);
		Assert.Equal("Unidad 1: Yo soy así", Play.Get<tk2dTextMesh>("titulo").text);
		Assert.Equal("FICHA 1", Play.Get<tk2dTextMesh>("fichaNum").text);
		Assert.Equal("01", SpriteOf("ficha"));
		// Reverso switches between the front (01) and the back (01_2); clicking it twice returns
		// to the front.
		play.Do("click reverso");
		Assert.Equal("01_2", SpriteOf("ficha"));
		play.Do("click reverso", "click info");
		Assert.Equal("01", SpriteOf("ficha"));
		Assert.Equal("01_info", SpriteOf("infoScreen/infoImagen"));
		// Closing the info screen lets the sheet be painted again.
		play.Do("click cerrarInfo", "touch 300 300 400 300");
		// After the info screen closes, a stroke leaves a pixel on the canvas with a nonzero
		// alpha.
		Assert.NotEqual(0, ((Texture2D)Play.Get<PaintToolController>("Painter").Lienzo.GetComponent<Renderer>().material.mainTexture).GetPixel(175, 150).a);
		play.Do("click orientacion");
		Assert.Equal(new[] { "Mi cancion", "Baile" }, Named("nombre").Select(t => t.GetComponent<tk2dTextMesh>().text));
		play.Do("click recurso2", "click cerrarRecursos", "click adaptacion");
		// URLs are recorded in the order they were opened: the resource video first, then the
		// adaptation PDF.
		Assert.Equal(new[] { Url("/unidad1/fichas/Ficha_01_Baile.mp4"), Url("/unidad1/fichas/Ficha_01_adaptacion.pdf") }, Application.OpenedUrls);
		play.Do("click atrasFicha");
		Assert.Equal("FichasSelector", Engine.ActiveScene);
	}

	[Fact]
	public void VisorFichasInfoKeepsOneImageCollectionHoweverOftenItOpens()
	{
		using var play = Visor(1);
		// After the info screen opens four times, only two collections exist: the sheet's and the
		// info's.
		for (int i = 0; i < 3; i++) play.Do("click info", "click cerrarInfo");
		play.Do("click info");
		Assert.Equal("01_info", SpriteOf("infoScreen/infoImagen"));
		// The sheet's collection and the info's.
		Assert.Equal(2, Named("SpriteCollection").Length);
	}

	[Fact]
	public void VisorFichasPagingStopsAtItsEndsAndWhileInfoIsOpen()
	{
		using var play = Visor(1);
		// The first sheet has no back button.
		Assert.Null(Play.Find("atras"));
		// A forward click while the info screen is open leaves the sheet at 1.
		play.Do("click info", "click adelante", "click info");
		Assert.Equal("FICHA 1", Play.Get<tk2dTextMesh>("fichaNum").text);
		play.Do("click adelante", "click adelante");
		Assert.Equal("FICHA 3", Play.Get<tk2dTextMesh>("fichaNum").text);
		Assert.Equal("03", SpriteOf("ficha"));
		Assert.Null(Play.Find("adelante"));
		// ActiveUserLesson follows the sheet shown, here 3.
		Assert.Equal(3, GameState.Instance.ActiveUserLesson);
		play.Do("click atras");
		Assert.Equal("FICHA 2", Play.Get<tk2dTextMesh>("fichaNum").text);
		Assert.NotNull(Play.Find("adelante"));
	}

	[Fact]
	public void VisorFichasDimsAndDisablesTheButtonsOfEmptyEntries()
	{
		using var play = Visor(2);
		foreach (string dim in new[] { "adaptacion", "orientacion" })
		{
			// Empty entries are drawn at alpha 0.5 and have their button disabled; the back side's
			// button is drawn at 0.3.
			Assert.Equal(0.5f, Play.Get<tk2dSprite>(dim).color.a);
			Assert.False(Play.Get<tk2dButton>(dim).enabled);
		}
		Assert.Equal(0.3f, Play.Get<tk2dSprite>("reverso").color.a);
		Assert.Equal(1f, Play.Get<tk2dSprite>("trazo").color.a);
		// On sheet 2 neither a touch on the dimmed side buttons nor reverso opens a URL or changes
		// the sheet.
		play.Do("touch 44 400", "click reverso");
		Assert.Empty(Application.OpenedUrls);
		Assert.Equal("02", SpriteOf("ficha"));
		play.Do("click atras");
		// Going back to sheet 1 restores the buttons and full alpha.
		Assert.True(Play.Get<tk2dButton>("adaptacion").enabled);
		Assert.Equal(1f, Play.Get<tk2dSprite>("reverso").color.a);
	}

	[Fact]
	public void VisorFichasFavouriteIsKeptAcrossARestartOfTheScene()
	{
		using var play = Visor(1);
		// The favourite star uses sprite id 6 when off and 7 when on. It is kept for sheet 1
		// across a restart of the scene, and clicking it again turns it off.
		Assert.Equal(6, Play.Get<tk2dSprite>("favorito").spriteId);
		play.Do("click favorito", "scene VisorFichasScene");
		Assert.Equal(7, Play.Get<tk2dSprite>("favorito").spriteId);
		play.Do("click adelante");
		Assert.Equal(6, Play.Get<tk2dSprite>("favorito").spriteId);
		play.Do("click atras", "click favorito", "scene VisorFichasScene");
		Assert.Equal(6, Play.Get<tk2dSprite>("favorito").spriteId);
	}

	[Fact]
	public void VisorFichasTracingOpensTrazoViewerWithTheSheetsNumber()
	{
		using var play = Visor(2);
		play.Do("click trazo");
		Assert.Equal("TrazoViewer", Engine.ActiveScene);
		// The tracing viewer receives the sheet number in ActiveUserAuxiliarIndex.
		Assert.Equal(2, GameState.Instance.ActiveUserAuxiliarIndex);
	}

	[Theory]
	[InlineData(1, "TrazoInteractivoViewer", null)]
	[InlineData(2, "Memory", "C00001F02")]
	public void VisorFichasInteractiveButtonOpensTheCardsScene(int ficha, string scene, string card)
	{
		// The card is cleared first so that sheet 1, which opens no card scene, leaves it null.
		GameState.Instance.CurrenCard = null;
		using var play = Visor(ficha);
		play.Do("click interactiva", "wait 0.5");
		Assert.Equal(scene, Engine.ActiveScene);
		Assert.Equal(card, GameState.Instance.CurrenCard?.FolderName);
	}
}
