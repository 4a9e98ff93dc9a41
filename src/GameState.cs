using System.Collections.Generic;

/// <summary>
/// State shared between scenes: the active user's age, unit, lesson and language, the current notebook
/// and card, and whether the current game is paused or over.
/// </summary>
public class GameState
{
	private static GameState instance;

	public static GameState Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameState();
			}
			return instance;
		}
	}

	public int ActiveUserAge { get; set; }
	public int ActiveUserUnit { get; set; }
	public int ActiveUserLesson { get; set; }
	public int ActiveUserTrimestre { get; set; }
	public int ActiveUserAuxiliarIndex { get; set; }
	public string ActiveUserLanguaje { get; set; } = Utilities.GetAppDefaultLanguaje();

	public string CurrentNotebookCode { get; set; } = string.Empty;
	public string CurrentVideoSelected { get; set; } = string.Empty;
	public Card CurrenCard { get; set; }
	public List<Card> ListCards { get; set; } = new List<Card>();
	public bool ShowStars { get; set; } = true;

	public bool IsGameOver { get; private set; }
	public bool IsGamePaused { get; private set; }

	public void setGameOver(bool gameOver)
	{
		IsGameOver = gameOver;
	}

	public void setGamePaused(bool gamePaused)
	{
		IsGamePaused = gamePaused;
	}
}
