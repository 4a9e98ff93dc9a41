/*
 * Holds one page of a card; ViewerController.initPages fills a new Page's Matrix groups in place
 * and adds each static's prefab to ListStaticsPrefabs, which works because every field starts as a
 * new MatrixScript or an empty list, with SuccessGoals at 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of a card: its matrix of strokes, its elements' prefabs and the goals to reach.
/// </summary>
public class Page
{
	private MatrixScript matrix = new MatrixScript();
	private List<GameObject> listContainersPrefabs = new List<GameObject>();
	private List<GameObject> listStaticsPrefabs = new List<GameObject>();
	private List<GameObject> listDraggablesPrefabs = new List<GameObject>();
	private int successGoals;

	public MatrixScript Matrix
	{
		get { return this.matrix; }
		set { this.matrix = value; }
	}

	/// <summary>
	/// Each setter swaps in a whole new list, so a caller that kept the old list no longer sees the
	/// page's contents.
	/// </summary>
	public List<GameObject> ListContainersPrefabs
	{
		get { return this.listContainersPrefabs; }
		set { this.listContainersPrefabs = value; }
	}

	public List<GameObject> ListStaticsPrefabs
	{
		get { return this.listStaticsPrefabs; }
		set { this.listStaticsPrefabs = value; }
	}

	public List<GameObject> ListDraggablesPrefabs
	{
		get { return this.listDraggablesPrefabs; }
		set { this.listDraggablesPrefabs = value; }
	}

	public int SuccessGoals
	{
		get { return this.successGoals; }
		set { this.successGoals = value; }
	}
}
