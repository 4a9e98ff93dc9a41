/*
 * Drives each game scene from start to finish through Play. Play runs text commands (click, touch,
 * wait, scene), collects everything printed, and the tests then check scene objects, sprites and
 * that output. Start walks from AgeSelector into a game and closes its info box. After returns
 * only the output of one batch of commands. Touch, Drag and At turn object positions into touch
 * commands. Several tests make one wrong move in the first round, then solve every round and end
 * with Succeeds, which checks the success screen and goes back to JuegosSelectorScene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>Age 3, the unit, then the game (from the games menu, or by its scene name), its info box closed.</summary>
	static Play Start(string scene, string button = null, int unit = 1)
	{
		// With no button, the "scene" command loads the game directly instead of going through a
		// menu button. Either way, the assert below checks that the scene really switched.
		var play = new Play("AgeSelector").Do("click unidad" + unit, button != null ? "click " + button : "scene " + scene);
		Assert.Equal(scene, Engine.ActiveScene);
		// The waits around the click give the info box time to finish showing and then hiding, so
		// the caller starts with the game playable.
		return play.Do("wait 1", "click cerrarInfo", "wait 1");
	}

	/// <summary>What the commands printed.</summary>
	static string After(Play play, params string[] commands)
	{
		// Output only grows, so taking the suffix past the saved length isolates this batch. For
		// example, 120 characters before and 180 after yields the last 60.
		int n = play.Output.Length;
		play.Do(commands);
		return play.Output.Substring(n);
	}

	/// <summary>
	/// Only objects active in the hierarchy count, so inactive objects with the same name are
	/// skipped.
	/// </summary>
	static GameObject[] All(string name) => Engine.Objects.Where(g => g.activeInHierarchy && g.name == name).ToArray();
	static string SpriteOf(GameObject g) => g.GetComponent<tk2dSprite>().CurrentSprite.name;
	/// <summary>
	/// The invariant culture keeps the decimal point a dot, so 12.5 prints as "12.5" rather than
	/// "12,5" under a comma-decimal locale, and the command still reads as two numbers.
	/// </summary>
	static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y);
	static string Touch(GameObject g) => "touch " + At(g.transform.position);
	/// <summary>
	/// One touch command with two points: a press on the source, then a move to the target's
	/// position.
	/// </summary>
	static string Drag(GameObject from, GameObject to) => Touch(from) + " " + At(to.transform.position);

	/// <summary>The success screen shows with three stars, tinted for age 3, with the bar full; its release goes back to
	/// the games.</summary>
	static void Succeeds(Play play)
	{
		// Gives the success screen time to appear before it is looked up.
		play.Do("wait 2");
		Assert.NotNull(Play.Find("Exito/exitoPrefab"));
		Assert.Equal(15, Play.Get<tk2dSprite>("imageExito").spriteId);
		// The stars' sound follows the success sound.
		play.Do("wait 1.5");
		Assert.Equal("3estrellas", Play.Get<AudioSource>("audioExito").clip.name);
		Assert.Equal(1f, Play.Get<tk2dClippedSprite>("progreso/barrita").ClipRect.width);
		Assert.True(Play.Find("progreso/estrella").transform.localPosition.x >= 155);
		Assert.Equal(new Color(4 / 255f, 184 / 255f, 225 / 255f, 1f), Play.Get<tk2dSprite>("volverExito").color);
		Assert.Equal(new Color(4 / 255f, 148 / 255f, 224 / 255f, 1f), Play.Get<tk2dSprite>("imageExito").color);
		// Releasing from the success screen must land on the games selector.
		play.Do("click volverExito");
		Assert.Equal("JuegosSelectorScene", Engine.ActiveScene);
	}

	/// <summary>A touch on a point of the bubble that no other bubble covers, or null while they overlap.</summary>
	static string TapBubble(GameObject b)
	{
		Vector3 c = b.transform.position;
		var others = All(b.name).Where(o => o != b).Select(o => o.transform.position).ToList();
		// Tries a 3×3 grid of points 30 apart around the centre, column by column from dx = -30.
		// For example, with another bubble at (c.x+40, c.y), the first candidate (c.x-30, c.y-30)
		// is 70 away on x, which is more than 62, so it is returned.
		for (int dx = -30; dx <= 30; dx += 30)
			for (int dy = -30; dy <= 30; dy += 30)
			{
				var p = new Vector3(c.x + dx, c.y + dy, 0);
				// A point is free when, on at least one axis, it lies more than 62 from the centre
				// of every other bubble with the same name.
				if (others.All(o => Math.Abs(o.x - p.x) > 62 || Math.Abs(o.y - p.y) > 62)) return "touch " + At(p);
			}
		// Null only when all nine candidates are covered. Callers wait and try again.
		return null;
	}

	static void Pop(Play play, GameObject bubble, string expect)
	{
		string tap;
		while ((tap = TapBubble(bubble)) == null) play.Do("wait 0.2");
		// Only the output of the tap and a short wait is searched, so the expected sound must come
		// from this pop.
		Assert.Contains(expect, After(play, tap, "wait 0.2"));
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(3, 6)]
	public void BanyoPopsEveryTargetBubbleRoundByRound(int unit, int rounds)
	{
		// Units 1 and 3 run 3 and 6 rounds, as the inline data gives.
		using var play = Start("BanyoScene", "goToNumeros", unit);
		for (int round = 0; round < rounds; round++)
		{
			// The target is the sprite of letraAmostrar. A bubble is right when the sprite of its
			// "letra" child has the same name.
			string target = SpriteOf(Play.Find("letraAmostrar"));
			GameObject[] bubbles = All("burbuja(Clone)");
			bool Right(GameObject b) => SpriteOf(b.transform.Find("letra").gameObject) == target;
			Assert.InRange(bubbles.Count(Right), 2, 7);
			if (round == 0)
			{
				GameObject wrong = bubbles.First(b => !Right(b));
				// A wrong bubble plays fallo and must stay active, so it is not popped.
				Pop(play, wrong, "falloAudio plays fallo");
				Assert.True(wrong.activeSelf);
			}
			foreach (GameObject b in bubbles.Where(Right)) Pop(play, b, "aciertoAudio plays acierto");
			if (round == rounds - 1)
			{
				// A leftover bubble popped before the success screen shows is a miss.
				string tap;
				while ((tap = bubbles.Where(b => !Right(b)).Select(TapBubble).FirstOrDefault(t => t != null)) == null) play.Do("wait 0.1");
				Assert.Contains("falloAudio plays fallo", After(play, tap));
			}
			play.Do("wait 1");
		}
		Succeeds(play);
	}

	[Fact]
	public void CantidadesCountsEachObjectOnceThenShowsTheDigit()
	{
		using var play = Start("CantidadesScene", "goToCantidadesScene");
		// Looked up without the active filter, since the test expects it to be inactive at times.
		// The same object is then checked in every round.
		GameObject digit = Engine.Objects.First(g => g.name == "numeroAMostrar");
		bool twice = false;
		for (int round = 0; round < 3; round++)
		{
			play.Do("wait 2");
			GameObject[] objetos = All("prefab(Clone)");
			// The digit's sprite is named after the count, so three clones expect sprite "3". This
			// is checked before any touch.
			Assert.Equal(objetos.Length.ToString(), SpriteOf(digit));
			if (objetos.Length == 2)
			{
				// A repeated touch on the same object must not count twice: with two objects,
				// touching the first one twice leaves the digit hidden.
				play.Do(Touch(objetos[0]), Touch(objetos[0]));
				Assert.False(digit.activeSelf);
				twice = true;
			}
			foreach (GameObject o in objetos) play.Do(Touch(o));
			Assert.True(digit.activeSelf);
			play.Do("wait 0.3");
			Assert.Equal(Vector3.one, digit.transform.localScale);
		}
		// At least one of the three rounds must have had exactly two objects, or the
		// repeated-touch check never ran.
		Assert.True(twice);
		Succeeds(play);
	}

	[Fact]
	public void TelefonoCallsOnlyAShownNumber()
	{
		using var play = Start("TelefonoScene", "goToTelefono");
		tk2dTextMesh dial = Play.Get<tk2dTextMesh>("dial");
		// borrar removes the last digit, so "12" becomes "1".
		play.Do("click go1", "click go2", "click borrar");
		Assert.Equal("1", dial.text);
		// Seven zeros are added to the "1", so the call is not the shown number: fallo plays and
		// the dial is cleared.
		Assert.Contains("fallo plays fallo", After(play, "click go0", "click go0", "click go0", "click go0", "click go0", "click go0", "click go0", "click llamar"));
		Assert.Equal("", dial.text);
		// The text of telefono3 is dialled one character at a time through the matching go
		// buttons.
		string numero = Play.Get<tk2dTextMesh>("telefono3").text;
		play.Do(numero.Select(d => "click go" + d).ToArray());
		Assert.Equal(numero, dial.text);
		Assert.Contains("acierto plays acierto", After(play, "click llamar"));
		Assert.Equal("", dial.text);
	}

	[Fact]
	public void EquivalenciaTurnsTheTwoFreeImagesToTheShownNumber()
	{
		using var play = Start("EquivalenciaScene", "goToEquivalencias");
		for (int round = 1; round <= 3; round++)
		{
			Assert.Null(Play.Find("botones" + round));
			// The number is the part of the sprite name before the first underscore. For example,
			// sprite "4_x" gives 4.
			int target = int.Parse(SpriteOf(Play.Find("img" + round)).Split('_')[0]);
			// The round's own image holds the target, and the other two are free. For example,
			// round 2 frees images 1 and 3.
			int[] free = new[] { 1, 2, 3 }.Where(i => i != round).ToArray();
			if (round == 1)
			{
				// Lowering a free image away from the target must not play acierto or show
				// botones1.
				Assert.DoesNotContain("acierto", After(play, "click menosImg" + free[0], "wait 1"));
				Assert.Null(Play.Find("botones1"));
			}
			foreach (int i in free)
				while (int.Parse(SpriteOf(Play.Find("img" + i)).Split('_')[0]) != target) play.Do("click masImg" + i);
			play.Do("wait 1");
		}
		Succeeds(play);
	}

	[Fact]
	public void FigurasTurnsEachButtonToItsPatternShape()
	{
		using var play = Start("FigurasScene", "goToFiguras");
		for (int round = 0; round < 4; round++)
		{
			// Marks where this round's output starts, so that only its acierto lines are counted.
			int n = play.Output.Length;
			for (int i = 1; i <= 4; i++)
				while (SpriteOf(Play.Find("botones" + i)) != SpriteOf(Play.Find("patrin" + i))) play.Do("click botones" + i);
			// Splitting on the sound line and dropping the first piece leaves one piece for each
			// occurrence. Exactly one acierto must play per round, not one per button.
			Assert.Single(play.Output.Substring(n).Split("acierto plays acierto").Skip(1));
			play.Do("wait 1.5");
		}
		Succeeds(play);
	}

	[Fact]
	public void LaberintoFollowsThePathInOrder()
	{
		using var play = Start("LaberintoScene", "goToLaberinto");
		for (int round = 0; round < 3; round++)
		{
			play.Do("wait 1.5");
			var cells = All("prefab(Clone)").Select(c => c.GetComponent<LaberintoBotonScript>()).ToList();
			// The path is the correcto cells, sorted by orden.
			var path = cells.Where(c => c.correcto).OrderBy(c => c.orden).ToList();
			if (round == 0)
			{
				// A wrong cell and then path[1], which is out of order, each give fallo: two
				// occurrences. The parent's nextIndex must stay at 0.
				string said = After(play, Touch(cells.First(c => !c.correcto).gameObject), Touch(path[1].gameObject));
				Assert.Equal(2, said.Split("fallo plays fallo").Length - 1);
				Assert.Equal(0, path[0].parent.nextIndex);
			}
			foreach (var c in path) Assert.Contains("acierto plays acierto", After(play, Touch(c.gameObject)));
		}
		Succeeds(play);
	}

	[Fact]
	public void SeriesDropsEachPatternShapeOnItsSlots()
	{
		using var play = Start("SeriesScene", "goToSeries");
		for (int round = 0; round < 3; round++)
		{
			play.Do("wait 1.5");
			GameObject[] patrones = { Play.Find("patron1"), Play.Find("patron2") };
			for (int i = 1; i <= 6; i++)
			{
				GameObject sitio = Play.Find("sitio" + i);
				// The image field of each sitio names the sprite it expects.
				string image = sitio.GetComponent<HelpSeriesScript>().image;
				if (round == 0 && i == 1)
				{
					// A wrong pattern plays soundFallo, and the slot keeps its "pixel_alfa"
					// sprite.
					Assert.Contains("soundFallo plays fallo", After(play, Drag(patrones.First(p => SpriteOf(p) != image), sitio)));
					Assert.Equal("pixel_alfa", SpriteOf(sitio));
				}
				Assert.Contains("soundAcierto plays acierto", After(play, Drag(patrones.First(p => SpriteOf(p) == image), sitio)));
				Assert.Equal(image, SpriteOf(sitio));
			}
			play.Do("wait 1");
		}
		Succeeds(play);
	}

	[Fact]
	public void BuscaLetrasFindsEveryCopyOfTheTargetOnFiveScreens()
	{
		using var play = Start("BuscaLetras");
		for (int screen = 0; screen < 5; screen++)
		{
			play.Do("wait 0.5");
			string target = Play.Get<tk2dTextMesh>("objetivo").text;
			var cells = All("PrefabLetra(Clone)").Select(c => c.GetComponent<LetraBusquedaControScript>()).ToList();
			// Every screen lays out 16 letter cells.
			Assert.Equal(16, cells.Count);
			if (screen == 0)
			{
				Assert.Contains("fallo plays fallo", After(play, Touch(cells.First(c => c.letra.text != target).gameObject)));
				Assert.Equal(target, Play.Get<tk2dTextMesh>("objetivo").text);
				GameObject found = cells.First(c => c.letra.text == target).gameObject;
				// Touching one found copy twice yields only one acierto.
				Assert.Single(After(play, Touch(found), Touch(found)).Split("acierto plays acierto").Skip(1));
			}
			// On the first screen, the copy already found above is skipped.
			foreach (var c in cells.Where(c => c.letra.text == target).Skip(screen == 0 ? 1 : 0)) Assert.Contains("acierto plays acierto", After(play, Touch(c.gameObject)));
			play.Do("wait 1.5");
		}
		Succeeds(play);
	}

	[Fact]
	public void BingoDrawsEachLetterOnceFromTheChosenPool()
	{
		using var play = Start("Bingo");
		string Draw()
		{
			// Each draw is two bombo clicks and a wait. Exactly one "letra" sound line is printed,
			// naming the letter shown in letraMay, and letraMin shows it in lower case.
			string said = After(play, "click bombo", "click bombo", "wait 2.5");
			Assert.Single(said.Split('\n'), l => l.StartsWith("sound: letra plays "));
			string letter = Play.Get<tk2dTextMesh>("letraMay").text;
			Assert.Contains("sound: letra plays " + letter, said);
			Assert.Equal(letter.ToLower(), Play.Get<tk2dTextMesh>("letraMin").text);
			return letter;
		}
		play.Do("click soloAei");
		// Five sorted draws must spell AEIOU, so every vowel comes exactly once, with no repeats.
		Assert.Equal("AEIOU", string.Concat(Enumerable.Range(0, 5).Select(_ => Draw()).OrderBy(l => l)));
		// A sixth draw, past the pool's size, must still give a vowel.
		Assert.Contains(Draw(), "AEIOU");
		play.Do("click soloAbc");
		// An ordinal sort places Ñ after Z, as in the expected string. So 27 draws must cover
		// every letter exactly once.
		Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZÑ", string.Concat(Enumerable.Range(0, 27).Select(_ => Draw()).OrderBy(l => l, StringComparer.Ordinal)));
		// A letter whose sound fails to load is still drawn, silently.
		Application.streamingAssetsPath = System.IO.Directory.CreateTempSubdirectory("garbenor").FullName;
		// The draw runs on a task with a 5000 ms limit. It must finish rather than hang when the
		// sound file is not in the empty folder.
		Assert.True(System.Threading.Tasks.Task.Run(() => play.Do("click bombo", "click bombo", "wait 2.5")).Wait(5000));
	}

	[Fact]
	public void TocaLetrasSwapsTheCaseOfATappedLetter()
	{
		using var play = Start("TocaLetras");
		// Clicking A and touching B both swap the letter to lower case. A second click on A swaps
		// it back.
		play.Do("click A", Touch(Play.Find("B")));
		Assert.Equal("a", Play.Get<tk2dTextMesh>("A/letra").text);
		Assert.Equal("b", Play.Get<tk2dTextMesh>("B/letra").text);
		play.Do("click A");
		Assert.Equal("A", Play.Get<tk2dTextMesh>("A/letra").text);
	}

	[Fact]
	public void InfoBoxHoldsTheGameAndHidesOnATapEachTimeItIsShown()
	{
		// The scene is opened directly without Start, so the info box is still showing at first.
		using var play = new Play("TocaLetras");
		for (int i = 0; i < 2; i++)
		{
			// From the second pass on, the box is reopened through infoButton.
			if (i > 0) Assert.Contains("audioInfoBox plays infoShow", After(play, "click infoButton"));
			Assert.Contains("instrucciones plays instrucciones", After(play, "wait 1"));
			Assert.Equal(Vector3.one, Play.Find("info/Box").transform.localScale);
			Assert.True(GameState.Instance.IsGamePaused);
			// While the game is paused, a touch on A must leave its letter unchanged.
			play.Do(Touch(Play.Find("A")));
			Assert.Equal("A", Play.Get<tk2dTextMesh>("A/letra").text);
			Assert.Contains("audioInfoBox plays infoHide", After(play, Touch(Play.Find("info/Box")), "wait 1"));
			Assert.Null(Play.Find("info"));
			Assert.False(GameState.Instance.IsGamePaused);
		}
	}
}
