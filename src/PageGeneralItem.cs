using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A page's items as the goals are counted on them: its draggables' prefabs.
/// </summary>
public class PageGeneralItem
{
	private List<GameObject> listDraggables = new List<GameObject>();

	public List<GameObject> ListDraggables
	{
		get { return this.listDraggables; }
		set { this.listDraggables = value; }
	}
}
