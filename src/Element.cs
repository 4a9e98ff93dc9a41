using System.Collections.Generic;

/// <summary>
/// Base of a card's elements: initial position and depth, label placement, and label and sound per language.
/// </summary>
public class Element
{
	protected float posInitialX;
	private float posInitialY;
	private int posInitialZ;
	private string labelAlign = string.Empty;
	private string labelPosition = string.Empty;
	private Dictionary<object, object> dictLabel = new Dictionary<object, object>();
	private Dictionary<object, object> dictSound = new Dictionary<object, object>();

	public float PosInitialX
	{
		set { posInitialX = value; }
		get { return posInitialX; }
	}

	public float PosInitialY
	{
		set { posInitialY = value; }
		get { return posInitialY; }
	}

	public int PosInitialZ
	{
		set { posInitialZ = value; }
		get { return posInitialZ; }
	}

	public string LabelAlign
	{
		set { labelAlign = value; }
		get { return labelAlign; }
	}

	public string LabelPosition
	{
		set { labelPosition = value; }
		get { return labelPosition; }
	}

	public Dictionary<object, object> DictLabel
	{
		set { dictLabel = value; }
		get { return dictLabel; }
	}

	public Dictionary<object, object> DictSound
	{
		set { dictSound = value; }
		get { return dictSound; }
	}

	/// <summary>
	/// Empty when there is no label in that language.
	/// </summary>
	public string getLabelForLanguage(string language)
	{
		if (dictLabel.ContainsKey(language))
		{
			return dictLabel[language].ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// The sound file name in that language; empty when there is none.
	/// </summary>
	public string getSoundForLanguage(string language)
	{
		if (dictSound.ContainsKey(language))
		{
			return dictSound[language].ToString();
		}
		return string.Empty;
	}
}
