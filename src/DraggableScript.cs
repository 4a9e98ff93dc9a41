using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behaviour of a draggable element's prefab; Draggable is the element, with the containers it may go to.
/// </summary>
public class DraggableScript : MonoBehaviour
{
	private ElementDraggable draggable = new ElementDraggable();

	public ElementDraggable Draggable
	{
		get { return this.draggable; }
		set { this.draggable = value; }
	}
}

/// <summary>
/// A draggable element and the ids of the containers that accept it.
/// </summary>
public class ElementDraggable : ElementTouchable
{
	private List<string> listContainersIds = new List<string>();

	public List<string> ListContainersIds
	{
		get { return this.listContainersIds; }
		set { this.listContainersIds = value; }
	}
}
