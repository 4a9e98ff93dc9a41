/*
 * Holds the settings of a single card as plain fields behind get/set properties. These cover asset
 * folder and image paths, label styling, per-language title, description and narration
 * dictionaries, and the type string that picks the scene to load. They also cover behaviour flags
 * for the activities and grid and layout numbers for word-search, crossword and memory cards.
 * Nothing is validated or derived; callers fill each value through the setters after the empty
 * constructor. String paths start empty and numPages starts at 1, while the dictionaries and type
 * start as null, so readers must check those before use.
 */
using UnityEngine;
using System.Collections.Generic;

public class Card {
	/// <summary>
	/// Names the card's folder; CardItemController builds the atlas path as notebook code, then
	/// this name, then "atlas", and exposes the value as CardName.
	/// </summary>
	private string folderName = string.Empty;
	private string folderLocation = string.Empty;
	/// <summary>
	/// CardItemController only loads a sprite when this is longer than two characters, so an empty
	/// value leaves the tile's sprite as it is.
	/// </summary>
	private string imageLocation = string.Empty;
	private string imageBackgroundLocation = string.Empty;
	/// <summary>
	/// Sprite name, extension included, for the tile background; CardsController strips the
	/// extension before looking it up in the notebook's atlas.
	/// </summary>
	private string image = string.Empty;
	private string imageBackground = string.Empty;
	
	private string backgroundSound = string.Empty;
	private string labelAlign = string.Empty;
	private string labelFontName = string.Empty;
	private string labelPosition = string.Empty;

	/// <summary>
	/// Maps a language key to the title text; lookups use whatever
	/// GameState.Instance.ActiveUserLanguaje holds, and a missing key yields an empty title.
	/// </summary>
	private Dictionary<object, object> title;
	private Dictionary<object, object> description;
	private int labelFontSize;

	/// <summary>
	/// Defaults to 1 rather than 0, so a card that never sets a page count still counts as one
	/// page.
	/// </summary>
	private int numPages = 1;

	private float score;
	/// <summary>
	/// Compared case-sensitively against fixed names in CardItemController.loadCard; a value
	/// matching none loads no scene, and a null value makes the first comparison throw a
	/// NullReferenceException.
	/// </summary>
	private string type;
	private Dictionary<object, object> narration;
	private bool available;
	private bool alPulsarSobreObjetivoGoNext;
	private bool allObjetivosVisibles;
	private float createPlaceholderDraggableElements;
	private bool disapearDraggableElement;
	private bool draggablesConsumibles;
	private bool draggablesCarousel;
	private bool containerConsumibles;
	private bool errorEnabled;
	private bool hideLabel;
	private bool returnDraggable;
	private bool seleccionObjetivos;
	
	/// <summary>
	/// Read only for "Arrastre" cards, where true selects the ordered scene instead of the plain
	/// one.
	/// </summary>
	private bool hasOrder;
	
	private bool draggableRandom;
	/// <summary>
	/// free, markAllObjectives and touchablesRandom are set to false explicitly, which is also the
	/// default for bool fields.
	/// </summary>
	private bool free = false;
	private bool markAllObjectives = false;
	private bool touchablesRandom = false;
	
	private bool solutionBySound;
	private bool keepCheck;
	
	
	//Datos para las cards de Sopa de letras y Crucigrama.
	private bool crosswords;
	private bool muestraTexto;
	private int numColumnas;
	private int numFilas;
	private int numCells;
	private int numCouples;
	private int numWords;
	private int increment;
	private int cellSize;
	
	//Datos para la card de Memory
	private bool sonImagenes = false;
	/// <summary>
	/// Memory-card layout values, stored exactly as set with no unit or range enforced here.
	/// </summary>
	private int paddingX;
	private int paddingY;
	private int rowSize;
	
	/// <summary>
	/// Takes no arguments and sets nothing, so a new Card keeps the field defaults above until its
	/// setters are called.
	/// </summary>
	public Card () {}

	#region Accessors
		public int PaddingX
		{
			get { return this.paddingX; }
			set { this.paddingX = value; }		
		}

		public int PaddingY
		{
			get { return this.paddingY; }
			set { this.paddingY = value; }		
		}

		public int RowSize
		{
			get { return this.rowSize; }
			set { this.rowSize = value; }		
		}

		public string FolderName
		{
			get { return this.folderName; }
			set { this.folderName = value; }		
		}	
		
		public string FolderLocation
		{
			get { return this.folderLocation; }
			set { this.folderLocation = value; }		
		}
		
		public string Image
		{
			get { return this.image; }
			set { this.image = value; }		
		}
		
		public string ImageLocation
		{
			get { return this.imageLocation; }
			set { this.imageLocation = value; }		
		}
		
		public string ImageBackgroundLocation
		{
			get { return this.imageBackgroundLocation; }
			set { this.imageBackgroundLocation = value; }		
		}
		
		public string ImageBackGround 
		{
			get { return this.imageBackground; }
			set { this.imageBackground = value; }		
		}
		
		public string LabelAlign
		{
			get { return this.labelAlign; }
			set { this.labelAlign = value; }		
		}

		public string LabelFontName
		{
			get { return this.labelFontName; }
			set { this.labelFontName = value; }		
		}

		public int LabelFontSize
		{
			get { return this.labelFontSize; }
			set { this.labelFontSize = value; }		
		}

		public string LabelPosition
		{
			get { return this.labelPosition; }
			set { this.labelPosition = value; }		
		}

		public Dictionary<object, object> Title
		{
			get { return this.title; }
			set { this.title = value; }			
		}

		public Dictionary<object, object> Description
		{
			get { return this.description; }
			set { this.description = value; }			
		}

		public Dictionary<object, object> Narration
		{
			get { return this.narration; }
			set { this.narration = value; }			
		}

		public float Score
		{
			get { return this.score; }
			set { this.score = value; }		
		}
		
		public string Type
		{
			get { return this.type; }
			set { this.type = value; }		
		}
		
		public string BackgroundSound
		{
			get { return this.backgroundSound; }
			set { this.backgroundSound = value; }		
		}	
		
		public bool AlPulsarSobreObjetivoGoNext
		{
			get { return this.alPulsarSobreObjetivoGoNext; }
			set { this.alPulsarSobreObjetivoGoNext = value; }		
		}	

		public bool SonImagenes
		{
			get { return this.sonImagenes; }
			set { this.sonImagenes = value; }		
		}	


		public bool AllObjetivosVisibles
		{
			get { return this.allObjetivosVisibles; }
			set { this.allObjetivosVisibles = value; }		
		}	
		public float CreatePlaceholderDraggableElements
		{
			get { return this.createPlaceholderDraggableElements ; }
			set { this.createPlaceholderDraggableElements = value; }		
		}
		
		public bool DisapearDraggableElement
		{
			get { return this.disapearDraggableElement; }
			set { this.disapearDraggableElement = value; }		
		}	
		
		public bool DraggablesConsumibles
		{
			get { return this.draggablesConsumibles; }
			set { this.draggablesConsumibles = value; }		
		}	

		public bool DraggablesCarousel
		{
			get { return this.draggablesCarousel; }
			set { this.draggablesCarousel = value; }		
		}

		public bool ContainerConsumibles
		{
			get { return this.containerConsumibles; }
			set { this.containerConsumibles = value; }		
		}

		public bool ErrorEnabled
		{
			get { return this.errorEnabled; }
			set { this.errorEnabled = value; }		
		}	

		public bool HideLabel
		{
			get { return this.hideLabel; }
			set { this.hideLabel = value; }		
		}	
		
		public bool ReturnDraggable
		{
			get { return this.returnDraggable; }
			set { this.returnDraggable = value; }		
		}	
		
		public bool IsSeleccionObjetivos 
		{
			get { return this.seleccionObjetivos; }
			set { this.seleccionObjetivos = value; }
		}

		public bool IsCrosswords
		{
			get { return this.crosswords; }
			set { this.crosswords = value; }
		}
		
		public bool SolutionBySound
		{
			get { return this.solutionBySound; }
			set { this.solutionBySound = value; }
		}




		public bool KeepCheck
		{
			get { return this.keepCheck; }
			set { this.keepCheck = value; }
		}

		public bool MuestraTexto
		{
			get { return this.muestraTexto; }
			set { this.muestraTexto = value; }
		}
		
	
	
		public int NumColumnas
		{
			get { return this.numColumnas; }
			set { this.numColumnas = value; }
		}

		public int NumFilas
		{
			get { return this.numFilas; }
			set { this.numFilas = value; }
		}



		public int NumWords
		{
			get { return this.numWords; }
			set { this.numWords = value; }
		}


		public int NumCouples
			{
			get { return this.numCouples; }
			set { this.numCouples = value; }
		}
		
		public int NumCells
			{
			get { return this.numCells; }
			set { this.numCells = value; }
		}

		public int Increment
		{
			get { return this.increment; }
			set { this.increment = value; }
		}
	
		public int NumPages
		{
			get { return this.numPages; }
			set { this.numPages = value; }		
		}
		
		
		public bool HasOrder
			{
				get { return this.hasOrder; }
				set { this.hasOrder = value; }
			}


		public bool DraggableRandom
		{
			get { return this.draggableRandom; }
			set { this.draggableRandom = value; }
		}
		/// <summary>
		/// Exposes the free field under this name; the getter and setter touch only that field.
		/// </summary>
		public bool isFree
		{
			get { return this.free; }
			set { this.free = value; }
		}

		public bool Available
		{
			get { return this.available; }
			set { this.available = value; }		
		}

		public bool MarkAllObjectives
		{
			get { return this.markAllObjectives; }
			set { this.markAllObjectives = value; }
		}

		public bool TouchablesRandom
		{
			get { return this.touchablesRandom; }
			set { this.touchablesRandom = value; }
		}

		public int CellSize
		{
			get { return this.cellSize; }
			set { this.cellSize = value; }		
		}
	#endregion

}
