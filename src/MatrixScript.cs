using System.Collections.Generic;

/// <summary>
/// The stroke matrix of a page: its groups of strokes, by key, and the group being traced.
/// </summary>
public class MatrixScript
{
	private Dictionary<string, MatrixGroupScript> groups = new Dictionary<string, MatrixGroupScript>();
	private MatrixGroupScript currentGroup;

	public Dictionary<string, MatrixGroupScript> Groups
	{
		get { return this.groups; }
		set { this.groups = value; }
	}

	public MatrixGroupScript CurrentGroup
	{
		get { return this.currentGroup; }
		set { this.currentGroup = value; }
	}
}
