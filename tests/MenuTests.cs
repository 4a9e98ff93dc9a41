/*
 * Checks menu navigation: the scene each button opens and the GameState values it sets on the way.
 * Each test builds a Play on the scene it starts from, clicks by object name and reads
 * Engine.ActiveScene.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void AgeSelectorUnitButtonOpensTheGamesOfThatUnit()
	{
		using var play = new Play("AgeSelector");
		play.Do("click unidad2");
		Assert.Equal("JuegosSelectorScene", Engine.ActiveScene);
		// AgeSelector's unit buttons set the active age to 3, and the title shows the chosen unit.
		Assert.Equal(3, GameState.Instance.ActiveUserAge);
		Assert.Equal("NIVEL 2", Play.Get<tk2dTextMesh>("UpperBar/titulo").text);
		Assert.Equal("JUEGOS", Play.Get<tk2dTextMesh>("UpperBar/subtitulo").text);
		Assert.Equal(29, Play.Get<tk2dSprite>("gusano").spriteId);
	}

	[Fact]
	public void AgeSelectorInfoTogglesAndCloseQuits()
	{
		using var play = new Play("AgeSelector");
		play.Do("click infoButton");
		Assert.NotNull(Play.Find("info"));
		play.Do("click infoButton");
		Assert.Null(Play.Find("info"));
		play.Do("click cerrar");
		// cerrar both requests an application quit and stops the host.
		Assert.True(Application.QuitRequested);
		Assert.True(play.Host.Done);
	}

	[Theory]
	[InlineData("goToGenerador", "CreateTextScene")]
	[InlineData("goToBits", "DiccionarioScene")]
	[InlineData("goToTrazo", "TrazoSelector")]
	[InlineData("goToPictos", "PictosScene")]
	[InlineData("goToCuento", "CuentosScene")]
	[InlineData("goToLibro", "LibroScene")]
	[InlineData("goToAlumnos", "AlumnosScene")]
	[InlineData("goToJuegos", "JuegosSelectorScene")]
	public void UnitSelectorOpensEachActivity(string button, string scene)
	{
		GameState.Instance.ActiveUserUnit = 1; // a unit is chosen before UnitSelector opens; the activities read its data
		using var play = new Play("UnitSelector");
		play.Do("click " + button);
		Assert.Equal(scene, Engine.ActiveScene);
	}

	[Theory]
	[InlineData("goToNumeros", "BanyoScene", 1)]
	[InlineData("goToCantidadesScene", "CantidadesScene", -1)]
	[InlineData("goToTelefono", "TelefonoScene", -1)]
	[InlineData("goToEquivalencias", "EquivalenciaScene", -1)]
	[InlineData("goToFiguras", "FigurasScene", -1)]
	[InlineData("goToLaberinto", "LaberintoScene", -1)]
	[InlineData("goToSeries", "SeriesScene", -1)]
	public void GamesSelectorOpensEachGame(string button, string scene, int auxiliar)
	{
		// The games selector is reached through AgeSelector with unit 1, as a player would reach
		// it.
		using var play = new Play("AgeSelector").Do("click unidad1");
		play.Do("click " + button);
		Assert.Equal(scene, Engine.ActiveScene);
		// Only goToNumeros sets the auxiliar index, to 1. Every other game leaves it at -1.
		Assert.Equal(auxiliar, GameState.Instance.ActiveUserAuxiliarIndex);
	}

	[Fact]
	public void BackButtonsLeadBack()
	{
		// The test starts in JuegosSelectorScene: atrasFicha leads to UnitSelector, then atras
		// leads to AgeSelector.
		using var play = new Play("JuegosSelectorScene");
		play.Do("click atrasFicha");
		Assert.Equal("UnitSelector", Engine.ActiveScene);
		play.Do("click atras");
		Assert.Equal("AgeSelector", Engine.ActiveScene);
	}
}
