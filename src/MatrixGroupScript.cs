using System.Collections.Generic;

/// <summary>
/// A group of strokes, by key, and the stroke being traced.
/// </summary>
public class MatrixGroupScript
{
	private Dictionary<string, MatrixStrokeScript> strokes = new Dictionary<string, MatrixStrokeScript>();
	private MatrixStrokeScript currentStroke;

	public Dictionary<string, MatrixStrokeScript> Strokes
	{
		get { return this.strokes; }
		set { this.strokes = value; }
	}

	public MatrixStrokeScript CurrentStroke
	{
		get { return this.currentStroke; }
		set { this.currentStroke = value; }
	}
}
