using UnityEngine;



using System.Collections.Generic;

/// <summary>
/// Base controller for a workbook page. It builds the atlas and card data, then instantiates one
/// hidden prefab per card.
/// </summary>
public class CardsController : MonoBehaviour 
{

	protected Notebook currentNotebook;
	protected tk2dSpriteCollectionData spriteCollectionData;

	protected List<Card> listCards = new List<Card>();
	protected List<GameObject> listCardsPrefabs = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// Any earlier "SpriteCollection" object is destroyed first, so that only one collection exists
	/// before the notebook atlas is loaded.
	/// </summary>
	public void createAtlas () {

		if ( GameObject.Find("SpriteCollection") != null ) {
			Destroy ( GameObject.Find("SpriteCollection") );
		}

		spriteCollectionData = UtilitiesViewers.getAtlasFromPersistentPathFichas ( GameState.Instance.CurrentNotebookCode + "/atlas" );			
	}

	/// <summary>
	/// This throws if no notebook matches the current code.
	/// </summary>
	public void createCards () {

		currentNotebook = NotebooksController.getNotebookByID ( GameState.Instance.CurrentNotebookCode );		
		Debug.Log("CurrenNoteBook:" + currentNotebook.NotebookID);
		
		listCards = NotebooksController.notebooksInWorkbooks( currentNotebook );
		Debug.Log("Se han creado "+ listCards.Count.ToString() +" fichas.");
	}
	
	/// <summary>
	/// This needs createAtlas to have run first, since spriteCollectionData supplies the sprites,
	/// and createCards, since it iterates the listCards that createCards filled.
	/// </summary>
	public void createCardsPrefabs () {
	
		GameObject prefab_Card;	
		foreach (Card card in listCards) {
	
			prefab_Card = (GameObject)Instantiate ( Resources.Load ( "Prefabs/Cards/CardPrefab", typeof( GameObject ) ) );
	
			tk2dSprite sprite = prefab_Card.transform.Find("sprBackground").GetComponent<tk2dSprite>();
						
			sprite.SetSprite(spriteCollectionData, Utilities.stringWithoutExtension( card.Image ) );
			// The collider is resized to the new sprite's bounds so that taps match the visible
			// image.
			sprite.GetComponent<BoxCollider>().size = sprite.GetBounds().size;
			
			//Pongo la ficha de tamaño 0. Esto se hace para que el numero de fichas se haga visible de forma ordenada y una a una despues de haber cargado el Page.
			//De esta forma se evita que se vean todas a la vez y no posiciones correctamente.
			prefab_Card.transform.localScale = new Vector2(0,0);
			
			//Guardo todos los prefabs de la card en lista de prefabs:
			listCardsPrefabs.Add ( prefab_Card );
			
			CardItemController itemController = prefab_Card.GetComponent<CardItemController>();
			itemController.Card = card;
			itemController.parentNotebook = currentNotebook;

		}


	}

	// Update is called once per frame
	void Update () 
	{
	
	}


}
