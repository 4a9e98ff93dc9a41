/*
 * Drives CreateTextScene and AlumnosScene through Play's typed commands and checks what they leave
 * behind: the PDFs written into StreamingAssets, the rows DBManager reads back, the PNGs copied
 * into the persistent folder, and the tiles on screen. Pages reads a PDF back with iTextSharp, and
 * AddPupil enters one pupil through the form with a generated photo. xUnit builds a new instance
 * for each test, so each test gets its own photo folder, which Dispose removes along with both
 * PDFs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using SkiaSharp;
using UnityEngine;
using Xunit;

public class TeacherToolsTests : IDisposable
{
	readonly string photos = Directory.CreateTempSubdirectory("photos").FullName;

	// The PDFs go where the code writes them, in the repo's StreamingAssets: the tests take them away.
	public void Dispose()
	{
		// File.Delete does not throw for a missing file, so tests that write only one of the PDFs,
		// or none, still clean up.
		foreach (string pdf in new[] { "SimplePDF.pdf", "imprimir.pdf" }) File.Delete(Path.Combine(Application.streamingAssetsPath, pdf));
		Directory.Delete(photos, true);
	}

	/// <summary>The text each page shows; the sheet's fonts (one placeholder font) are read back from glyph ids.</summary>
	static List<string> Pages(string pdf, bool glyphs)
	{
		var reader = new PdfReader(Path.Combine(Application.streamingAssetsPath, pdf));
		using var font = new SKFont(SKTypeface.FromFile(Path.Combine(Application.streamingAssetsPath, "HerramientaCaligrafia/fonts/escolar_n-webfont.ttf")));
		// Maps the glyph id of each printable ASCII character, 32 to 126, back to that character,
		// so the sheet's glyph strings can be turned into text.
		var letters = Enumerable.Range(32, 95).ToDictionary(c => (int)font.GetGlyphs(((char)c).ToString())[0], c => (char)c);
		var pages = new List<string>();
		// iTextSharp numbers pages from 1.
		for (int p = 1; p <= reader.NumberOfPages; p++)
		{
			var tokens = new PrTokeniser(reader.GetPageContent(p));
			var text = new StringBuilder();
			while (tokens.NextToken())
			{
				// Only string operands are kept; positioning operators are skipped, so the
				// separate strings on a page run together with no spaces between them.
				if (tokens.TokenType != PrTokeniser.TK_STRING) continue;
				string s = tokens.StringValue;
				// In glyph mode each character is a two-byte, big-endian glyph id: the bytes 0 and
				// 68 give 0*256+68 = 68, which is then looked up in letters.
				if (!glyphs) text.Append(s);
				else for (int i = 0; i < s.Length; i += 2) text.Append(letters[s[i] * 256 + s[i + 1]]);
			}
			// There is one entry per page, which lets FourCardsAPage count the pages.
			pages.Add(text.ToString());
		}
		reader.Close();
		return pages;
	}

	static string Sheet() => string.Concat(Pages("SimplePDF.pdf", true));

	[Fact]
	public void CreateTextWritesTheSheetWithTheTypedTitleAndDottedRepeats()
	{
		using var play = new Play("CreateTextScene");
		play.Do("type titulo Letra a", "type texto ala ola", "click mediano", "click pauta2", "click punteada", "click createText");
		// The title, the text, and 8 dotted repeats for the medium size's 9 lines.
		Assert.Equal("Letra a" + string.Concat(Enumerable.Repeat("ala ola", 9)), Sheet());
		// The sheet must be opened exactly once after it is written.
		Assert.EndsWith("/StreamingAssets/SimplePDF.pdf", Application.OpenedUrls.Single());
	}

	[Fact]
	public void PrintFontHidesTheDottedToggleAndRefreshEmptiesTheTexts()
	{
		using var play = new Play("CreateTextScene");
		play.Do("type titulo Hola", "type texto casa", "click imprenta");
		// GameObject.Find only returns active objects, so null means the toggle is hidden.
		Assert.Null(Play.Find("punteada"));
		play.Do("click createText", "click refresh");
		// The sheet written before the refresh holds only the title and the text, each once.
		Assert.Equal("Holacasa", Sheet());
		Assert.Equal("", Play.Get<tk2dUITextInput>("titulo").Text);
		Assert.Equal("", Play.Get<tk2dTextMesh>("texto/label").text);
		play.Do("click escolar");
		Assert.NotNull(Play.Find("punteada"));
	}

	[Theory]
	[InlineData("escolar", "pequenyo", 35, 30)]
	[InlineData("escolar", "mediano", 20, 22)]
	[InlineData("escolar", "grande", 15, 19)]
	[InlineData("imprenta", "pequenyo", 35, 35)]
	[InlineData("imprenta", "mediano", 20, 22)]
	[InlineData("imprenta", "grande", 15, 19)]
	public void TextIsCutToTheLengthOfItsSize(string fuente, string size, int title, int text)
	{
		using var play = new Play("CreateTextScene");
		// Both inputs are 35 characters long. For imprenta and grande the sheet keeps 15 Ts and 19
		// xs.
		play.Do("type titulo " + new string('T', 35), "type texto " + new string('x', 35), "click " + fuente, "click " + size, "click createText");
		Assert.Equal(new string('T', title) + new string('x', text), Sheet());
	}

	void AddPupil(Play play, string name, string photo = null, int width = 40)
	{
		photo ??= Path.Combine(photos, name + ".png");
		// The width of the PNG tells photos apart, and PhotosOfTheSameFileNameAreKeptApart relies
		// on it.
		File.WriteAllBytes(photo, new Texture2D(width, 20).EncodeToPNG());
		play.Do("click addJugador", "type nombreAlumno " + name, "click elegirFoto", "pick " + photo, "click guardar", "wait 1");
	}

	static List<AlumnoPrefabScript> Tiles() =>
		Engine.Objects.Where(g => g.activeInHierarchy && g.name == "prefab(Clone)").Select(g => g.GetComponent<AlumnoPrefabScript>()).ToList();

	[Fact]
	public void PupilsAreAddedEditedKeptAndPrintedOnCards()
	{
		using var play = new Play("AlumnosScene");
		AddPupil(play, "Ana");
		AddPupil(play, "Luis");
		play.Do("scene AlumnosScene", "wait 1");
		// After the scene reloads, tiles are listed newest first.
		Assert.Equal(new[] { "Luis", "Ana" }, Tiles().Select(t => t.nombre.text));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Luis.png")));
		// The rename lands on Luis and keeps its place.
		play.Do("click editar", "type nombreAlumno Lucas", "click guardar", "wait 1");
		Assert.Equal(new[] { "Lucas", "Ana" }, Tiles().Select(t => t.nombre.text));
		play.Do("click imprimir", "click prefab(Clone)", "click aceptarSeleccion");
		Assert.Equal(new[] { "Lucas" }, Pages("imprimir.pdf", false));
		Assert.EndsWith("/StreamingAssets/imprimir.pdf", Application.OpenedUrls.Single());
	}

	[Fact]
	public void FourCardsAPage()
	{
		using var play = new Play("AlumnosScene");
		foreach (string name in new[] { "Ana", "Bea", "Carla", "Dani", "Eva" }) AddPupil(play, name);
		play.Do("click imprimir");
		// A click by name reaches one tile only, so each tile object is clicked directly to select
		// all five.
		foreach (AlumnoPrefabScript tile in Tiles()) Player.Host.Click(tile.gameObject);
		play.Do("click aceptarSeleccion");
		// Four cards fit on the first page, newest first; Ana falls to a second page.
		Assert.Equal(new[] { "EvaDaniCarlaBea", "Ana" }, Pages("imprimir.pdf", false));
	}

	[Fact]
	public void NextIdentifierGrowsPastTheHighestAndPupilsWithNoPhotoGetNoTile()
	{
		using var play = new Play("AlumnosScene");
		AddPupil(play, "Ana");
		AddPupil(play, "Bea");
		play.Do("click addJugador", "type nombreAlumno Sinfoto", "click guardar", "wait 1");
		// The pupil with no photo still gets a row, identifier 5, but no tile.
		Assert.Equal(new[] { 1, 3, 5 }, new DBManager().GetActiveUserFromBD().Select(u => u.identifier));
		Assert.Equal(new[] { "Bea", "Ana" }, Tiles().Select(t => t.nombre.text));
		play.Do("scene AlumnosScene", "wait 1");
		AddPupil(play, "Carla");
		// After the reload the next identifier still follows the highest one stored, 5 to 7.
		Assert.Equal(new[] { 1, 3, 5, 7 }, new DBManager().GetActiveUserFromBD().Select(u => u.identifier));
	}

	[Fact]
	public void DeleteTakesTheSelectedRowsAndPhotosOnlyOnConfirm()
	{
		using var play = new Play("AlumnosScene");
		foreach (string name in new[] { "Ana", "Bea", "Carla" }) AddPupil(play, name);
		play.Do("click prefab(Clone)", "click borrar");
		// Entering delete mode clears any earlier selection.
		Assert.All(Tiles(), t => Assert.False(t.seleccionado));
		play.Do("click prefab(Clone)", "click cancelarSeleccion", "wait 1", "click borrar", "click aceptarSeleccion", "wait 1");
		// Cancelling and then confirming with nothing selected deletes no rows.
		Assert.Equal(3, new DBManager().GetActiveUserFromBD().Count);
		play.Do("click borrar");
		foreach (AlumnoPrefabScript tile in Tiles().Take(2)) Player.Host.Click(tile.gameObject);
		play.Do("click aceptarSeleccion", "wait 1");
		// The first two tiles are the newest, Carla and Bea, so only Ana remains.
		Assert.Equal(new[] { "Ana" }, new DBManager().GetActiveUserFromBD().Select(u => u.name));
		Assert.Equal(new[] { "Ana.png" }, Directory.GetFiles(Application.persistentDataPath, "*.png").Select(Path.GetFileName));
		Assert.Equal(new[] { "Ana" }, Tiles().Select(t => t.nombre.text));
	}

	[Fact]
	public void PhotosOfTheSameFileNameAreKeptApart()
	{
		using var play = new Play("AlumnosScene");
		Directory.CreateDirectory(Path.Combine(photos, "b"));
		AddPupil(play, "Ana", Path.Combine(photos, "foto.png"), 40);
		AddPupil(play, "Bea", Path.Combine(photos, "b", "foto.png"), 60);
		// This deletes the newest tile, Bea, whose photo shares its file name with Ana's.
		play.Do("click borrar", "click prefab(Clone)", "click aceptarSeleccion", "wait 1");
		var ana = new Texture2D(1, 1);
		Assert.True(ana.LoadImage(File.ReadAllBytes(Tiles().Single().imagenURL)));
		// The 40 px width proves the remaining photo is Ana's and was neither overwritten nor
		// deleted.
		Assert.Equal(40, ana.width);
	}

	[Fact]
	public void PrintingNothingLetsTheFileGo()
	{
		using var play = new Play("AlumnosScene");
		AddPupil(play, "Ana");
		play.Do("click imprimir", "click aceptarSeleccion");
		// Opening with FileShare.None fails if the PDF is still held open, and FileMode.Open also
		// needs the file to exist.
		using (new FileStream(Path.Combine(Application.streamingAssetsPath, "imprimir.pdf"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
	}
}
