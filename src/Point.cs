using UnityEngine;

/// <summary>
/// Point (for creating side Point[])
/// </summary>
public class Point
{
	/// <summary>Stroke number, Starting at ONE (1) - Starting Stroke</summary>
	[SerializeField]
	public int StrokeID;
	
	/// <summary>Position in 2D space with respect to the gameObject target below</summary>
	[SerializeField]
	public Vector2 Position;
	
	/// <summary>
	/// StrokeID 0 marks a point not yet assigned to a stroke, since real strokes start at 1.
	/// </summary>
	public Point()
	{
		StrokeID = 0;
		Position = Vector2.zero;
	}
	
	public Point(int strokeID, Vector2 position)
	{
		StrokeID = strokeID;
		Position = position;
	}
	
	public Point(int strokeID, float x, float y)
	{
		StrokeID = strokeID;
		Position = new Vector2(x, y);
	}
	
	public override string ToString ()
	{
		return StrokeID + "; (" + Position.x + ", " + Position.y + ")";
	}
}
