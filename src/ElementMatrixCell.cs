/// <summary>
/// A cell of the stroke matrix: its lower-left corner and its type (start, touch, forced or end).
/// </summary>
public class ElementMatrixCell
{
	private float posX;
	private float posY;
	private string type = string.Empty;

	public float PosX
	{
		get { return this.posX; }
		set { this.posX = value; }
	}

	public float PosY
	{
		get { return this.posY; }
		set { this.posY = value; }
	}

	public string Type
	{
		get { return this.type; }
		set { this.type = value; }
	}
}
