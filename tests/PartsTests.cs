/*
 * Tests standalone components and the Utilities helpers. Lines counts whole output lines equal to
 * a given text, so repeated events are counted exactly rather than just found. Several tests build
 * a Play with no scene, or with the Rotate scene, only to host coroutines and capture what is
 * printed or logged. GameState and PlayerPrefs are set directly before the helpers that read them
 * are called.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static int Lines(Play play, string line) => play.Output.Split('\n').Count(l => l == line);

	[Fact]
	public void KeyboardLayerClickSlidesItInAndOut()
	{
		using var play = new Play("KeyboardScript");
		Transform layer = Play.Find("layer").transform;
		// Two clicks before the wait still give only one show and one shown, so the second click
		// while it slides in starts nothing.
		play.Do("click layer", "click layer", "wait 0.3");
		Assert.Equal(1, Lines(play, "keyboard: show"));
		Assert.Equal(1, Lines(play, "keyboard: shown"));
		Assert.Equal(400, layer.position.y, 3);
		// A touch at tecla_B's x and at the layer's resting y of 400 must send key B.
		play.Do("touch " + Play.Find("tecla_B").transform.position.x + " 400");
		Assert.Contains("keyboard: key B", play.Output);
		// A click on the keys' background comes before the layer's: the keyboard stays.
		play.Do("click fondoTeclado", "click layer", "wait 0.3");
		Assert.Equal(400, layer.position.y, 3);
		play.Do("click layer", "wait 0.3");
		// Once the keyboard is fully out, the layer rests at -400, after exactly one hide.
		Assert.Equal(-400, layer.position.y, 3);
		Assert.Equal(1, Lines(play, "keyboard: hide"));
		Assert.Equal(1, Lines(play, "keyboard: hidden"));
	}

	[Fact]
	public void KeySendsItsLetterOnceUntilItsPressEndsAndBlockedKeysNothing()
	{
		using var play = new Play("KeyboardScript");
		// Two clicks with no wait between them count as one press. The click after the wait counts
		// again, giving two key lines and two sounds.
		Host.Click(Play.Find("tecla_A"));
		Host.Click(Play.Find("tecla_A"));
		play.Do("wait 0.2", "click tecla_A", "click tecla_Ñ");
		Assert.Equal(2, Lines(play, "keyboard: key A"));
		Assert.Equal(2, Lines(play, "sound: audioKeyboard plays keyPressed"));
		// tecla_Ñ sends nothing.
		Assert.DoesNotContain("key Ñ", play.Output);
	}

	[Fact]
	public void PrizeSplashShowsInSpanishAndAClickClosesIt()
	{
		using var play = new Play("NewPrizeSplashScript");
		Assert.Equal("¡Nuevo premio!", Play.Get<tk2dTextMesh>("txtTitle").text);
		Assert.Equal("Nueva prenda de ropa desbloqueada.", Play.Get<tk2dTextMesh>("txtDescription").text);
		Assert.Equal("¡Corre a probártela!", Play.Get<tk2dTextMesh>("txtDescription2").text);
		Assert.Contains("sound: audioShow plays premioShow", play.Output);
		play.Do("click backgroundLayer");
		Assert.Contains("sound: audioHide plays premioHide", play.Output);
		// The box scales to zero as soon as it is clicked, and the splash object is gone 0.2
		// seconds later.
		Assert.Equal(Vector3.zero, Play.Find("sprCaja").transform.localScale);
		play.Do("wait 0.2");
		Assert.Null(Play.Find("NewPrizeSplash"));
	}

	[Fact]
	public void PagerMarksOnlyTheGivenDot()
	{
		using var play = new Play("PaginadorScript");
		int[] Dots() => Enumerable.Range(1, 5).Select(n => Play.Get<tk2dSprite>("pagin" + n).spriteId).ToArray();
		// A touch at (412, 40) marks the second dot.
		play.Do("touch 412 40");
		Assert.Equal(new[] { 11, 12, 11, 11, 11 }, Dots());
		// Clicking dot 3 and then dot 5 leaves only dot 5 marked.
		play.Do("click pagin3", "click pagin5");
		Assert.Equal(new[] { 11, 11, 11, 11, 12 }, Dots());
		// An index past the five dots leaves none marked.
		Play.Get<PaginadorScript>("Paginador").active(6);
		Assert.Equal(new[] { 11, 11, 11, 11, 11 }, Dots());
	}

	[Fact]
	public void RotateSpinsAHundredDegreesASecond()
	{
		using var play = new Play("Rotate");
		Transform t = Play.Find("Rotate").transform;
		float antes = t.eulerAngles.y;
		play.Do("wait 1");
		// The angle gained in one second is compared to one decimal place.
		Assert.Equal(100, t.eulerAngles.y - antes, 1);
	}

	[Fact]
	public void GarbenorDebugLogsWithItsPrefixAtEachLevel()
	{
		using var play = new Play("GarbenorDebug");
		play.Do("click log", "click LOG", "click LOGWARNING", "click LOGERROR");
		// The last four engine log entries must carry the prefix, each at its own level.
		Assert.Equal(new[] { "log: Garbenor->  log", "log: Garbenor->  LOG", "warning: Garbenor->  LOGWARNING", "error: Garbenor->  LOGERROR" }, Engine.Logs.TakeLast(4));
	}

	[Fact]
	public void ReporterGUIDrawsTheLog()
	{
		using var play = new Play("ReporterGUI");
		play.Do("click LOGWARNING");
		Assert.Equal(1, Lines(play, "reporter: warning: Garbenor->  LOGWARNING"));
	}

	[Fact]
	public void TitlesAndColoursFollowTheActiveUnit()
	{
		// Unit 10 has no data, so both titles become "ERROR", and the second colour falls back to
		// the value of the first.
		Color verde = new Color(90f / 255, 151f / 255, 106f / 255);
		GameState.Instance.ActiveUserUnit = 1;
		Assert.Equal("Unidad 1: Yo soy así", Utilities.getTitle());
		Assert.Equal("Los tres cerditos", Utilities.getTitleCuento());
		Assert.Equal(verde, Utilities.getColor1());
		Assert.Equal(new Color(126f / 255, 209f / 255, 139f / 255), Utilities.getColor2());
		GameState.Instance.ActiveUserUnit = 10;
		Assert.Equal("ERROR", Utilities.getTitle());
		Assert.Equal("ERROR", Utilities.getTitleCuento());
		Assert.Equal(verde, Utilities.getColor1());
		Assert.Equal(verde, Utilities.getColor2());
	}

	[Fact]
	public void SeasonsAnswerTodayByTheirWindowsEdgesExcluded()
	{
		using var play = new Play();
		DateTime hoy = DateTime.Now;
		// n is the year of one month ago, so in January the Christmas window starts in the
		// previous year.
		int y = hoy.Year, n = hoy.AddMonths(-1).Year;
		// Both comparisons are strict, so the edge days count as outside the windows.
		Assert.Equal(new DateTime(y, 6, 21) < hoy && hoy < new DateTime(y, 9, 15), Utilities.IsSummer());
		Assert.Equal(new DateTime(n, 12, 1) < hoy && hoy < new DateTime(n + 1, 1, 7), Utilities.IsChristmas());
		Assert.Contains("Inicio verano: " + new DateTime(y, 6, 21), play.Output);
		Assert.Contains("Fin verano: " + new DateTime(y, 9, 15), play.Output);
		Assert.Contains("Inicio navidad: " + new DateTime(n, 12, 1), play.Output);
		Assert.Contains("Fin navidad: " + new DateTime(n + 1, 1, 7), play.Output);
	}

	[Fact]
	public void NameHelpers()
	{
		Assert.True(Utilities.isWorkbookName("C00001"));
		// Five characters after the letter is not a workbook name.
		Assert.False(Utilities.isWorkbookName("C0001"));
		Assert.Equal("foto@2x.png", Utilities.HDfilename("foto.png"));
		Assert.Equal("a.b", Utilities.stringWithoutExtension("a.b.png"));
		// A name that is only an extension is kept whole.
		Assert.Equal(".plist", Utilities.stringWithoutExtension(".plist"));
		Assert.Equal("Hola mundo", Utilities.UppercaseFirst("hola mundo"));
		// Null gives an empty string.
		Assert.Equal("", Utilities.UppercaseFirst(null));
	}

	[Fact]
	public void ShippedNotebookIsFoundAtItsPathWithVersionOne()
	{
		using var play = new Play();
		// readNotebooks fills notebookList, which must then hold C00001 at version 1.
		NotebooksController.readNotebooks();
		Assert.Contains(NotebooksController.notebookList, n => n.NotebookID == "C00001");
		Assert.Equal(1, Utilities.getWorkBookVersion(Utilities.getWorkbokPlistPath("C00001")));
	}

	[Theory]
	[InlineData("salir", "¿Quieres salir?", "ATENCION")]
	[InlineData("nada", "", "No existe el mensaje con key 'nada'")]
	[InlineData("regalo", "", "No existe el mensaje con key regalo localizado al idioma actual")]
	public void LocalizedMessageInTheActiveLanguageElseEmpty(string key, string text, string log)
	{
		using var play = new Play();
		GameState.Instance.ActiveUserLanguaje = "ES";
		Assert.Equal(text, Utilities.getLocalizedMessage(key));
		// The missing-message log is expected only when the returned text is empty.
		Assert.Equal(text.Length == 0, play.Output.Contains(log));
	}

	[Fact]
	public void InstructionsShowUntilTurnedOffAcrossARestart()
	{
		using var play = new Play();
		Assert.True(Utilities.showInstructions());
		// The state must survive a PlayerPrefs reload, both when turned off and when turned back
		// on.
		Utilities.setInstructionsShowingState(0);
		PlayerPrefs.Reload();
		Assert.False(Utilities.showInstructions());
		Utilities.setInstructionsShowingState(1);
		PlayerPrefs.Reload();
		Assert.True(Utilities.showInstructions());
	}

	[Fact]
	public void AudioPlaysTheOggOfAnMp3PathAndAnEmptyPathNothing()
	{
		using var play = new Play("Rotate");
		Rotate host = Play.Get<Rotate>("Rotate");
		AudioSource fuente = new GameObject("altavoz").AddComponent<AudioSource>();
		string dir = "file://" + Path.Combine(Path.GetDirectoryName(Application.streamingAssetsPath), "tests", "Parts") + "/";
		// An empty path must play nothing on the source.
		host.StartCoroutine(Utilities.LoadAudioFromPath("", fuente));
		play.Do("wait 0.1");
		Assert.DoesNotContain("altavoz", play.Output);
		// sonido.mp3 plays once as "sonido". nada.mp3 does not load and prints the failure
		// message.
		host.StartCoroutine(Utilities.LoadAudioFromPath(dir + "sonido.mp3", fuente));
		host.StartCoroutine(Utilities.LoadAudioFromPath(dir + "nada.mp3", fuente));
		play.Do("wait 0.1");
		Assert.Equal(1, Lines(play, "sound: altavoz plays sonido"));
		Assert.Contains("Socorro!!! I can't play the audio.", play.Output);
	}

	[Fact]
	public void AtlasOfTheActiveAgeAndUnitNeedsItsPngAndBytes()
	{
		using var play = new Play();
		GameState.Instance.ActiveUserAge = 3;
		GameState.Instance.ActiveUserUnit = 1;
		// Age 3 unit 1 finds an atlas with ficha1 at id 0. For unit 2 the result is null.
		Assert.Equal(0, Utilities.getAtlasFromPersistentPath("_fichas").GetSpriteIdByName("ficha1"));
		GameState.Instance.ActiveUserUnit = 2;
		Assert.Null(Utilities.getAtlasFromPersistentPath("_fichas"));
	}

	[Fact]
	public void DesignResolutionAndDelay()
	{
		using var play = new Play("Rotate");
		Assert.Equal(1024, Utilities.getDesignResolutionWidth());
		Assert.Equal(768, Utilities.getDesignResolutionHeight());
		bool hecho = false;
		// A local coroutine flags completion once the delay ends. It is not done at 0.4 seconds,
		// but is done by 0.6 seconds.
		IEnumerator Espera() { yield return Utilities.waitForDelay(0.5f); hecho = true; }
		Play.Get<Rotate>("Rotate").StartCoroutine(Espera());
		play.Do("wait 0.4");
		Assert.False(hecho);
		play.Do("wait 0.2");
		Assert.True(hecho);
	}
}
