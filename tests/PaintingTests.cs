/*
 * Tests the tracing sheets and the Paint tools by reading the texture that a PaintToolController
 * paints on its Lienzo. At maps a screen point to a texel by halving both coordinates. Painted
 * counts the texels whose alpha is not zero. Sheet writes unit, auxiliar index and lesson into
 * GameState before building the Play, so they are set when the scene starts. Sticker and pinch
 * tests feed raw touches frame by frame instead of using commands.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintingTests
{
	/// <summary>
	/// The value of an untouched or erased texel: white with zero alpha.
	/// </summary>
	static readonly Color32 Clear = new Color32(255, 255, 255, 0);

	static Texture2D Canvas(string painter = "Painter") =>
		(Texture2D)Play.Get<PaintToolController>(painter).Lienzo.GetComponent<Renderer>().material.mainTexture;

	/// <summary>The canvas texel under a screen point (two pixels a texel).</summary>
	static Color32 At(float x, float y) => Canvas().GetPixel((int)x / 2, (int)y / 2);

	static int Painted() => Canvas().GetPixels32().Count(c => c.a != 0);

	static Play Sheet(string scene, int unit, int sheet, int lesson)
	{
		GameState.Instance.ActiveUserUnit = unit;
		GameState.Instance.ActiveUserAuxiliarIndex = sheet;
		GameState.Instance.ActiveUserLesson = lesson;
		return new Play(scene);
	}

	[Fact]
	public void TrazoSelectorLaysTheUnitsSheetsAndOneOpensItsSheet()
	{
		using var play = Sheet("TrazoSelector", 1, 0, -1);
		var minis = Engine.Objects.Where(g => g.name == "miniatura(Clone)" && g.activeSelf).Select(g => g.GetComponent<TrazoMiniScript>()).ToList();
		// Unit 1 lays out four miniatures, indexed 1 to 4.
		Assert.Equal(new[] { 1, 2, 3, 4 }, minis.Select(m => m.index));
		Assert.Equal("trazo_u1_4_mini", minis[3].miniatura.CurrentSprite.name);
		// The index stays at -1 until a miniature is clicked. The click sets it to 1 and opens
		// TrazoViewer.
		Assert.Equal(-1, GameState.Instance.ActiveUserAuxiliarIndex);
		play.Do("click miniatura(Clone)");
		Assert.Equal("TrazoViewer", Engine.ActiveScene);
		Assert.Equal(1, GameState.Instance.ActiveUserAuxiliarIndex);
		Assert.NotNull(Play.Find("TrazoInicio2"));
	}

	[Fact]
	public void TrazoViewerHandShowsTheStrokesAndTracingThemAllSucceeds()
	{
		using var play = Sheet("TrazoViewer", 1, 1, -1);
		// After 7.6 seconds the demonstrating hand rests at (400, 300, 1).
		play.Do("wait 7.6");
		Assert.Equal(new Vector3(400, 300, 1), Play.Find("mano").transform.position);
		Color32 before = At(150, 300);
		// Tracing the first stroke from 100 to 400 along y = 300 plays acierto and particles,
		// removes its start and paints under it.
		play.Do("touch 100 300 200 300 300 300 400 300");
		Assert.Contains("sound: acierto plays acierto", play.Output);
		Assert.Contains("particles: acierto", play.Output);
		Assert.Null(Play.Find("TrazoInicio1"));
		Assert.NotEqual(before, At(150, 300));
		// One stroke is not enough for success. Success comes after the second stroke, which also
		// removes the hand.
		Assert.Null(Play.Find("exito"));
		play.Do("touch 100 150 250 150 400 150");
		Assert.Null(Play.Find("TrazoFin2"));
		Assert.NotNull(Play.Find("exito"));
		Assert.Null(Play.Find("mano"));
		play.Do("click atrasFicha");
		Assert.Equal("TrazoSelector", Engine.ActiveScene);
	}

	[Fact]
	public void AStrokeCountsOnlyFromItsStartToItsEndInsideTheArea()
	{
		using var play = Sheet("TrazoViewer", 1, 1, -1);
		// Tracing the stroke backwards, from its end to its start, paints nothing.
		play.Do("wait 2", "touch 400 300 250 300 100 300");
		Assert.Equal(0, Painted());
		// Out of the area (x past 629) and back to the end: the start moves to the last point inside.
		play.Do("touch 100 300 250 300 700 300 400 300");
		Assert.NotNull(Play.Find("TrazoFin1"));
		Assert.Equal(new Vector3(250, 300), Play.Find("ultimoPunto").transform.position);
		Assert.Equal(new Vector3(250, 300), Play.Find("TrazoInicio1").transform.position);
		// The point outside the area stays unpainted.
		Assert.Equal(0, At(700, 300).a);
		// Lifted early: the start moves to the lift point.
		play.Do("touch 250 300 300 300");
		Assert.Equal(new Vector3(300, 300), Play.Find("TrazoInicio1").transform.position);
		// The start now sits at 300, so a stroke begun at 250 does not complete it.
		play.Do("touch 250 300 400 300");
		Assert.NotNull(Play.Find("TrazoFin1"));
		Assert.DoesNotContain("acierto plays", play.Output);
		// A stroke from the moved start to the end completes it.
		play.Do("touch 300 300 350 300 400 300");
		Assert.Null(Play.Find("TrazoFin1"));
		Assert.Null(Play.Find("ultimoPunto"));
		Assert.Contains("acierto plays", play.Output);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	public void UnitTwoAndThreeSheetsTraceToSuccessAfterAWrongStroke(int unit)
	{
		using var play = Sheet("TrazoSelector", unit, 0, -1);
		play.Do("touch 617 405", "wait 2", "touch 400 100 250 250 100 400");
		Assert.NotNull(Play.Find("TrazoFin1"));
		// The same stroke in the opposite direction completes the sheet.
		play.Do("touch 100 400 250 250 400 100");
		Assert.NotNull(Play.Find("exito"));
	}

	[Theory]
	[InlineData(1, 5)]
	[InlineData(2, 1)]
	public void TrazoInteractivoViewerShowsTheInfoThenTracesToSuccess(int unit, int lesson)
	{
		using var play = Sheet("TrazoInteractivoViewer", unit, 0, lesson);
		Assert.NotNull(Play.Find("InfoBox"));
		// The info box opens first, with this title, and the hand appears only after the box is
		// closed.
		Assert.Equal("Observa la mano y sigue el trazo", Play.Get<tk2dTextMesh>("titulo").text);
		play.Do("wait 1", "click Box", "wait 1");
		Assert.Null(Play.Find("InfoBox"));
		Assert.NotNull(Play.Find("mano"));
		// A stroke from 500 to 200 leaves the stroke unfinished. The next stroke, from 200 to 500,
		// completes it.
		play.Do("touch 500 250 200 250");
		Assert.NotNull(Play.Find("TrazoFin1"));
		play.Do("touch 200 250 350 250 500 250", "wait 1.5");
		Assert.Null(Play.Find("TrazoFin1"));
		Assert.Equal(new Vector3(300, 200), Play.Find("MySpriteExito").transform.position);
		Assert.NotNull(Play.Find("exito"));
	}

	[Fact]
	public void PaintDrawsInTheChosenColourAndUndoAndClearAllTakeItBack()
	{
		using var play = new Play("Paint");
		play.Do("click Rojo", "touch 200 200 300 200 400 200");
		Assert.Equal(new Color32(255, 0, 0, 255), At(300, 200));
		// A point 100 pixels off the line stays clear.
		Assert.Equal(Clear, At(300, 300));
		// deshacer removes the only stroke, so nothing is left painted.
		play.Do("click deshacer");
		Assert.Equal(0, Painted());
		play.Do("click Azul", "touch 200 200 400 200", "click borrarTodo");
		Assert.Equal(0, Painted());
		Assert.Equal(22, Play.Get<tk2dSprite>("goma").spriteId);
	}

	[Fact]
	public void UndoTakesBackOnlyTheLastStroke()
	{
		using var play = new Play("Paint");
		Vector3 undo = Play.Find("deshacer").transform.position;
		// The third touch lands on deshacer. Only the second stroke is taken back, and the first
		// stays.
		play.Do("touch 200 200 400 200", "touch 200 500 400 500", $"touch {undo.x} {undo.y}");
		Assert.NotEqual(Clear, At(300, 200));
		Assert.Equal(Clear, At(300, 500));
	}

	[Fact]
	public void TheEraserPaintsTheBackgroundBack()
	{
		using var play = new Play("Paint");
		play.Do("click Verde", "touch 200 200 400 200", "click goma");
		Assert.Equal(20, Play.Get<tk2dSprite>("goma").spriteId);
		play.Do("touch 200 200 300 200");
		// The eraser clears only along its own stroke: 250 is cleared, while 380 keeps its green.
		Assert.Equal(Clear, At(250, 200));
		Assert.NotEqual(Clear, At(380, 200));
		// borrador then clears the rest.
		play.Do("click borrador", "touch 300 200 400 200");
		Assert.Equal(0, Painted());
	}

	[Theory]
	[InlineData("fina", 16)]
	[InlineData("media", 64)]
	[InlineData("gorda", 256)]
	[InlineData("Click_btnPencil", 4)]
	[InlineData("Click_btnWax", 128)]
	public void TheBrushSizeSetsTheDot(string button, int texels)
	{
		using var play = new Play("Paint");
		// gorda is clicked first, so each other button must replace its size. A single-point touch
		// leaves one dot of the expected texel count.
		play.Do("click gorda", "click " + button, "touch 500 400 500 400");
		Assert.Equal(texels, Painted());
		Assert.NotEqual(Clear, At(500, 400));
	}

	[Fact]
	public void APressedStickerItemMakesAStickerThatDragsPinchesAndDeletes()
	{
		using var play = new Play("Paint");
		play.Do("click sticker1");
		GameObject sticker = Play.Find("Sticker(Clone)");
		Assert.Equal("sticker1", sticker.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Null(Play.Find("Delete"));
		// The drag moves the sticker to (650, 500) at depth 8 and shows Delete, which hides again
		// after 3.5 seconds.
		play.Do("touch 512 400 600 450 650 500");
		Assert.Equal(new Vector3(650, 500, 8), sticker.transform.position);
		Assert.NotNull(Play.Find("Delete"));
		play.Do("wait 3.5");
		Assert.Null(Play.Find("Delete"));
		// Finger 0 holds still while finger 1 moves 20 pixels in one frame, for one pinch step.
		Input.SetTouches(Finger(0, 640, 500, 0, TouchPhase.Began), Finger(1, 700, 500, 0, TouchPhase.Began));
		Player.Host.Frames(1);
		Input.SetTouches(Finger(0, 640, 500, 0, TouchPhase.Stationary), Finger(1, 720, 500, 20, TouchPhase.Moved));
		Player.Host.Frames(1);
		Input.SetTouches(Finger(0, 640, 500, 0, TouchPhase.Ended), Finger(1, 720, 500, 0, TouchPhase.Ended));
		Player.Host.Frames(1);
		// One pinch step of 20 pixels scales by 0.2, once a frame.
		Assert.Equal(1.2f, sticker.transform.localScale.x, 3);
		// A tap on the sticker shows Delete again, and the click removes the sticker.
		play.Do("touch 650 500 650 500", "click Delete");
		Assert.Null(Play.Find("Sticker(Clone)"));
	}

	/// <summary>
	/// Only the x delta is set, which is all the pinch above needs.
	/// </summary>
	static Touch Finger(int id, float x, float y, float dx, TouchPhase phase) =>
		new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), phase = phase };

	[Fact]
	public void APaintMenuTileShowsTheTextureItIsSent()
	{
		using var play = new Play("Paint");
		var texture = new Texture2D(4, 4);
		// The tile takes an {index, texture} array. Its material must hold the very same texture
		// instance.
		Play.Get<ControllerPaintMenu>("PaintMenu").UpdateTile(new object[] { 0, texture });
		Assert.Same(texture, Play.Get<tk2dSprite>("tile").Collection.materials[0].mainTexture);
	}

	[Fact]
	public void PaintBackgroundsBrushRelayScreenshotAndBack()
	{
		using var play = new Play("Paint");
		play.Do("click fondo2");
		Assert.Equal(42, Play.Get<tk2dSprite>("fondo").spriteId);
		play.Do("click cera");
		// Choosing cera shows WaxBrush. Choosing borrador swaps it for EraserBrush.
		Assert.NotNull(Play.Find("WaxBrush"));
		play.Do("click borrador");
		Assert.Null(Play.Find("WaxBrush"));
		Assert.NotNull(Play.Find("EraserBrush"));
		play.Do("touch 984 484", "touch 200 200 400 200", "touch 984 730");
		var shot = new Texture2D(2, 2);
		// The screenshot is saved as MyImage.png under persistentDataPath. It is 512 wide, and by
		// the halving used in At, its pixel (150, 100) lies under the screen point (300, 200).
		Assert.True(shot.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "MyImage.png"))));
		Assert.Equal(512, shot.width);
		Assert.Equal(Color.red, shot.GetPixel(150, 100));
		Assert.NotNull(Play.Find("Menu"));
		Assert.NotNull(Play.Find("camara"));
		play.Do("click atras");
		Assert.Equal("MainMenu_scene", Engine.ActiveScene);
	}

	[Fact]
	public void TrazoControllerSendsItsToolsToThePainter()
	{
		using var play = new Play("TrazoController");
		// The big tip leaves a 256-texel dot, and UnDo removes it.
		play.Do("click selectBigTip", "touch 500 400 500 400");
		Assert.Equal(256, Painted());
		play.Do("click UnDo");
		Assert.Equal(0, Painted());
		play.Do("click selectSmallTipPen", "touch 500 400 500 400", "click Click_Clear");
		Assert.Equal(0, Painted());
		// addNewPainter creates Painter(Clone), and the next tool goes only to it: the clone gets
		// size 16 while the original keeps 2.
		play.Do("click addNewPainter", "click selectBigTipWax");
		Assert.Equal(16, Play.Get<PaintToolController>("Painter(Clone)").brushSize);
		Assert.Equal(2, Play.Get<PaintToolController>("Painter").brushSize);
	}

	[Fact]
	public void TrazoControllerTileTakesEachNewTextureAfterAClear()
	{
		using var play = new Play("TrazoController");
		TrazoController controller = Play.Get<TrazoController>("TrazoController");
		Texture2D texture = null;
		for (int i = 0; i < 3; i++)
		{
			play.Do("click Click_Clear");
			// Each pass clears and then sends a fresh texture. The tile must end with the last
			// one, and of the two names checked, only TEXTURA3 remains.
			controller.UpdateTile(new object[] { 0, texture = new Texture2D(4, 4) });
		}
		Assert.Same(texture, Play.Get<tk2dSprite>("tile").Collection.materials[0].mainTexture);
		Assert.Null(Play.Find("TEXTURA2"));
		Assert.NotNull(Play.Find("TEXTURA3"));
	}

	[Fact]
	public void PaintTouchControlMarksTheTouchRedOnItsPattern()
	{
		using var play = new Play("PaintTouchControl");
		Texture2D texture = (Texture2D)Play.Get<Renderer>("PaintTouchControl").material.mainTexture;
		// The pattern starts white at (600, 100) and red at (100, 600). A touch over the white
		// point turns it red.
		Assert.Equal(Color.white, texture.GetPixel(600, 100));
		Assert.Equal(Color.red, texture.GetPixel(100, 600));
		play.Do("touch 600 100 700 100");
		Assert.Equal(Color.red, texture.GetPixel(600, 100));
	}

	[Fact]
	public void InitPaintMakesARedTexture()
	{
		using var play = new Play("initPaint");
		Texture2D texture = (Texture2D)Play.Get<MeshRenderer>("New Game Object").material.mainTexture;
		Assert.Equal(128, texture.width);
		// Every pixel of the 128-wide texture must be red.
		Assert.All(texture.GetPixels(), c => Assert.Equal(Color.red, c));
	}
}
