/*
 * Clicking through CardsController must print one NullReferenceException and record it, while play
 * carries on.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void AScriptsExceptionOnClickIsLoggedAndPlayGoesOn()
	{
		using var play = new Play("CardsController");
		play.Do("click createCards", "click createAtlas");
		Assert.Contains("error: NullReferenceException", play.Output);
		Assert.IsType<NullReferenceException>(Assert.Single(Engine.Errors));
		// Clearing the recorded error keeps the empty-errors assertion in Play.Dispose from
		// failing.
		Engine.Errors.Clear();
	}
}
