/*
 * Holds the cells of one stroke in three lists: where it starts, the cells it passes through, and
 * where it ends. Each list starts empty, so cells can be added without setting a list first.
 */
using System.Collections.Generic;

/// <summary>
/// A stroke: the cells it starts on, passes through and ends on.
/// </summary>
public class MatrixStrokeScript
{
	private List<ElementMatrixCell> startElements = new List<ElementMatrixCell>();
	private List<ElementMatrixCell> touchElements = new List<ElementMatrixCell>();
	private List<ElementMatrixCell> endElements = new List<ElementMatrixCell>();

	public List<ElementMatrixCell> StartElements
	{
		get { return this.startElements; }
		set { this.startElements = value; }
	}

	public List<ElementMatrixCell> TouchElements
	{
		get { return this.touchElements; }
		set { this.touchElements = value; }
	}

	public List<ElementMatrixCell> EndElements
	{
		get { return this.endElements; }
		set { this.endElements = value; }
	}
}
