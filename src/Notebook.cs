using System.Collections.Generic;

/// <summary>
/// A notebook of cards, read from StreamingAssets/cuadernos/ID/ID.plist.
/// </summary>
public class Notebook
{
	private string notebookID = string.Empty;
	private Dictionary<object, object> title = new Dictionary<object, object>();

	public string NotebookID
	{
		get { return this.notebookID; }
		set { this.notebookID = value; }
	}

	public Dictionary<object, object> Title
	{
		get { return this.title; }
		set { this.title = value; }
	}

	/// <summary>
	/// Empty when the notebook has no title in that language.
	/// </summary>
	public string getTitleForLanguage(string language)
	{
		if (title.ContainsKey(language))
		{
			return title[language].ToString();
		}
		return string.Empty;
	}
}
