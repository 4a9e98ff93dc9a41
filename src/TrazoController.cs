/*
 * Drawing-tool controller that relays tool, tip size and color choices to the current painter
 * object through SendMessage, while keeping its own record of the chosen tool, thickness and
 * color. Start places the draw tile sprites, gives each a box collider and then selects the marker
 * at medium thickness in black. UpdateTile receives a texture for a tile index and builds or
 * refreshes that tile's runtime sprite collection; index 99 clears the collection in slot 0
 * instead. Color pickers reread the stored thickness, so a tip chosen before a color still applies
 * afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrazoController : MonoBehaviour {
    public GameObject currentPainter;
	public GameObject go_Menu;
	public GameObject go_PanelTools;
	
    /// <summary>
    /// Indexed by tile number in Start and UpdateTile, so it needs at least NUMTILES entries.
    /// </summary>
    public tk2dSprite[] drawTiles;

    /// <summary>
    /// Gets one generated name each time UpdateTile creates a new collection.
    /// </summary>
    public List<string> spriteCollectionsList;
  
	Camera viewCamera;
	
	public GameObject SheetController;
	
	/// <summary>
	/// Set to 0 by the sticker, background and eraser actions, 1 by marker colors, 2 by pencil
	/// colors and 3 by wax colors.
	/// </summary>
	private int lastTool;
	
	private List<GameObject> listPainters = new List<GameObject>();
	
	private enum typeTool{
		pencil = 0,
		rotu = 1,
		wax = 2,
		stickers = 3,
		backgrounds = 4,
		eraser = 5
	}
	
	private enum typeGrosor{
		fino = 0,
		medio = 1,
		goldo = 2
	}
	
	/// <summary>
	/// Static, so every instance shares it; it is true only after a small-tip selection.
	/// </summary>
	private static bool puntaFina = true;
	
	/// <summary>
	/// Read by the three color pickers to choose the small, medium or big variant of their tool.
	/// </summary>
	private typeGrosor grosor;
	private typeTool currentTool;
	
	private Color currentColor;

    private tk2dSpriteCollectionData spriteData;
	private tk2dSpriteCollectionData spriteData2;
    private tk2dSpriteCollectionData[] spriteDataArray;
	
	/// <summary>
	/// Sizes spriteDataArray and bounds the loops in Start and Click_Clear.
	/// </summary>
	private int NUMTILES = 1;
	
	
	void Awake(){
		// Allocated here, ahead of Start, so the array exists before Start or UpdateTile index it.
		spriteDataArray = new tk2dSpriteCollectionData[ NUMTILES ];
		
	}
	
	// Use this for initialization
	void Start () {
		
		// Replaces any list assigned in the inspector.
		spriteCollectionsList = new List<string>();
		
		float reduccionEscalaX = 1f;
		float reduccionEscalaY = 1f;
		
		float specialOffsetY  =0.2f;
		
		float specialOffsetX  = 0;
		
		// Position uses integer division: tile 0 lands at (0, 512*2 - 0.2) = (0, 1023.8) and tile
		// 1 at (512 - 0.1, 1023.8) = (511.9, 1023.8).
		for(int i=0;i<NUMTILES; i++){
			if(i==2 || i==3) {
				specialOffsetY = 0.0f;
			}
			
			if(i==1 || i==3) {
				specialOffsetX = 0.1f;
			}
			
			drawTiles[i].transform.position = new Vector3 (
																(512 * (i%2)) - specialOffsetX ,
																512*((5-i) / 2) - specialOffsetY,
												                 drawTiles[i].transform.position.z);
			
			Debug.Log(Screen.height + " POSICION TILE " + i + ": " + drawTiles[i].transform.position);
			// The collider takes the sprite's bounds; its depth extent is then set to 0.2, giving
			// a collider 0.4 deep.
			BoxCollider bc = drawTiles[i].gameObject.AddComponent<BoxCollider>();
			
			Vector3 v = bc.extents;
			v.z = 0.2f;
			bc.extents = v;
			
			// A scale of 1 keeps the sprite at its native size.
			drawTiles[i].scale = new Vector3(reduccionEscalaX, reduccionEscalaY,1);
			if(i==1 || i==3) {
				specialOffsetX = -0.1f;
			}
			
		}

		viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
		
		if(viewCamera == null){
			Debug.Log("No hay camara.");	
		}
		Debug.Log("**************************************** current Platform " + tk2dSystem.CurrentPlatform);
		// Runs after the tiles are laid out, so the painter's first brush selection happens at
		// startup.
		initTool();
	}
	
	private void initTool(){
		currentTool = typeTool.rotu;
		grosor = typeGrosor.medio;
		currentPainter.SendMessage("SelectBrush");
		currentColor = Color.black;
	}
	
	public void Click_btnRotu(){
		currentPainter.SendMessage("SelectBrush");
		currentTool = typeTool.rotu;
	}
	
	public void Click_btnPencil(){
		currentPainter.SendMessage("SelectPencil");
		currentTool = typeTool.pencil;
	}
	
	public void Click_btnWax(){
		currentPainter.SendMessage("SelectWax");
		currentTool = typeTool.wax;
	}
	
	/// <summary>
	/// The eraser button starts with the big eraser.
	/// </summary>
	public void Click_btnEraser(){
		currentTool = typeTool.eraser;
		
		Click_BigEraser();
	}
	
	public void Click_btnSticker(){
		currentTool = typeTool.stickers;
		lastTool = 0;
	}
	
	public void Click_btnBg(){
		currentTool = typeTool.backgrounds;
		
		lastTool = 0;
	}
	
	public void Click_BigEraser(){
		lastTool = 0;
		currentPainter.SendMessage("SelectBigEraser");
	}
	
	public void Click_SmallEraser(){
		lastTool = 0;
		currentPainter.SendMessage("SelectSmallEraser");
	}
	
	
	/// <summary>
	/// Nulling each slot makes the next UpdateTile for that tile build a fresh collection.
	/// </summary>
	public void Click_Clear(){
		Debug.Log("Click_Clear todo");
		
		for(int i=0;i<NUMTILES;i++){
			spriteDataArray[i] = null;
		}
		
		currentPainter.SendMessage("ResetBackground");
		currentPainter.SendMessage("SelectBrush");
	}
	
	public void UnDo(){
		currentPainter.SendMessage("UnDoTexture");
	}
	
	public void ShowDraw(){
		currentPainter.SendMessage("ShowDraw");
	}
	
	public void canDraw(bool canDraw){
		currentPainter.SendMessage("SetShouldDraw", canDraw);
	}
	
	/// <summary>
	/// Gates the premultiplied material setup inside UpdateTile.
	/// </summary>
	private bool initialized = false;
	
	
	/// <summary>
	/// paramsArray[0] is a boxed int tile index, or 99 to reset; for any other index,
	/// paramsArray[1] must be a Texture2D.
	/// </summary>
	public void UpdateTile(object[] paramsArray){
		int tileType = (int)paramsArray[0];
		if(tileType != 99){
			var cache = (Texture2D)paramsArray[1];
			
			var size = tk2dSpriteCollectionSize.ForTk2dCamera();
			// The first update for a tile creates a collection from the whole texture with anchor
			// (0,0); for an empty list, the list gets TEXTURA0 while the collection is named
			// TEXTURA1.
			if(spriteDataArray[tileType]==null){
				spriteDataArray[tileType] = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(cache, size, new Rect(0,0, cache.width, cache.height), new Vector2(0,0));
				//Add to collection
				spriteCollectionsList.Add("TEXTURA"+spriteCollectionsList.Count);
				
				spriteDataArray[tileType].name = "TEXTURA"+spriteCollectionsList.Count;
				
				// Starting at index 1, each later listed name found in the scene is destroyed,
				// along with its collection's first material and its collection object.
				for(int i=1;i<spriteCollectionsList.Count;i++){
					if(GameObject.Find(spriteCollectionsList[i]) != null && GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>() != null && GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>().spriteCollection !=null){
						if(GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>().spriteCollection.spriteDefinitions[0].material != null){
							UnityEngine.Object.DestroyImmediate(GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>().spriteCollection.spriteDefinitions[0].material);
						}
						UnityEngine.Object.DestroyImmediate(GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>().spriteCollection.gameObject);
						GameObject.Find(spriteCollectionsList[i]).GetComponent<tk2dSpriteCollection>().spriteCollection =null;
					}
					UnityEngine.Object.DestroyImmediate(GameObject.Find(spriteCollectionsList[i]));
				}
				// The premultiplied material is only set while initialized is false, which it stays
				// until tile 1 is updated.
				if(!initialized){
					spriteDataArray[tileType].premultipliedAlpha = true;
					// Builds a material on the tk2d/PremulVertexColor shader with this texture and
					// stores it in materials slot 0 too.
					spriteDataArray[tileType].material = new Material(Shader.Find("tk2d/PremulVertexColor"));
					spriteDataArray[tileType].material.mainTexture = cache;
					spriteDataArray[tileType].materials[0] = spriteDataArray[tileType].material;
				}
			}else{
				// Later updates only swap the texture on the existing material, without building a
				// new collection.
				spriteDataArray[tileType].material.mainTexture = cache;
			}
			
			//Set sprite to tile
			tk2dSprite currentTile = drawTiles[tileType];
			// Shows sprite 0 of the tile's collection.
			currentTile.SetSprite(spriteDataArray[tileType],0);
		}else{
			// Reset clears slot 0 and sets initialized to false, so the next collection created
			// gets the premultiplied material again.
			tileType = 0;
			spriteDataArray[tileType] = null;
			initialized = false;
		}
		
		if(tileType == 1){
			initialized = true;
		}
	}
	
	/// <summary>
	/// The tip selectors store the thickness as well as sending it, so later color picks reuse it.
	/// </summary>
	public void selectSmallTip(){
		Debug.Log("Voy a decirle al painter que cambie el tamaño a fino");
		puntaFina=true;
		grosor = typeGrosor.fino;
		currentPainter.SendMessage("SelectSmallTip");
	}
	
	public void selectMediumTip(){
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina=false;
		
		grosor = typeGrosor.medio;
		currentPainter.SendMessage("SelectMediumTip");
	}
	
	public void selectBigTip(){
		Debug.Log("Voy a decirle al painter que cambie el tamaño a goldo");
		puntaFina=false;
		grosor = typeGrosor.goldo;
		currentPainter.SendMessage("SelectBigTip");
	}
	
	/// <summary>
	/// The order is brush, then color, then tip: after selectBigTip, picking red sends SelectBrush,
	/// SetColor red and then SelectBigTip.
	/// </summary>
	public void selectColor(Color colorSelected){
		lastTool = 1;
		currentPainter.SendMessage("SelectBrush");
		currentPainter.SendMessage("SetColor", colorSelected);
		currentColor = colorSelected;
		
		switch(grosor){
		case typeGrosor.fino:
			currentPainter.SendMessage("SelectSmallTip");
			break;
		case typeGrosor.medio:
			currentPainter.SendMessage("SelectMediumTip");
			break;
		case typeGrosor.goldo:
			currentPainter.SendMessage("SelectBigTip");
			break;
		}
		
		
	}
	
	/// <summary>
	/// The sized pencil is sent before the color; currentTool stays unchanged.
	/// </summary>
	public void selectPencilColor(Color colorSelected){
		lastTool = 2;
		switch(grosor){
		case typeGrosor.fino:
			currentPainter.SendMessage("SelectSmallPencil");
			break;
		case typeGrosor.medio:
			currentPainter.SendMessage("SelectMediumPencil");
			break;
		case typeGrosor.goldo:
			currentPainter.SendMessage("SelectBigPencil");
			break;
		}
		currentPainter.SendMessage("SetColor", colorSelected);
		currentColor = colorSelected;
	}
	
	public void selectSmallTipPen(){
		puntaFina=true;
		grosor = typeGrosor.fino;
		currentPainter.SendMessage("SelectSmallPencil");
	}
	
	public void selectMediumTipPen(){
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina=false;
		grosor = typeGrosor.medio;
		currentPainter.SendMessage("SelectMediumPencil");
	}
	
	public void selectBigTipPen(){
		puntaFina=false;
		grosor = typeGrosor.goldo;
		currentPainter.SendMessage("SelectBigPencil");
	}
	
	/// <summary>
	/// Same pattern as the pencil, with the wax variants.
	/// </summary>
	public void selectWaxColor(Color colorSelected){
		lastTool = 3;
		switch(grosor){
		case typeGrosor.fino:
			currentPainter.SendMessage("SelectSmallWax");
			break;
		case typeGrosor.medio:
			currentPainter.SendMessage("SelectMediumWax");
			break;
		case typeGrosor.goldo:
			currentPainter.SendMessage("SelectBigWax");
			break;
		}
		currentPainter.SendMessage("SetColor", colorSelected);
		currentColor = colorSelected;
	}
	
	public void selectSmallTipWax(){
		puntaFina=true;
		grosor = typeGrosor.fino;
		currentPainter.SendMessage("SelectSmallWax");
	}
	
	public void selectMediumTipWax(){
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina=false;
		grosor = typeGrosor.medio;
		currentPainter.SendMessage("SelectMediumWax");
	}
	
	public void selectBigTipWax(){
		puntaFina=false;
		grosor = typeGrosor.goldo;
		currentPainter.SendMessage("SelectBigWax");
	}
	
	
	/// <summary>
	/// Sends the pencil in black without touching currentTool, currentColor or grosor.
	/// </summary>
	public void selectPencil(){
		currentPainter.SendMessage("SelectPencil");
		Color blackColor = new Color(0,0,0,1);
		currentPainter.SendMessage("SetColor", blackColor);
	}
	
	/// <summary>
	/// All later messages go to the clone; the previous painter stays in the scene with its own
	/// state.
	/// </summary>
	public void addNewPainter(){
		GameObject newPainter = (GameObject)Instantiate(currentPainter);
		currentPainter = newPainter;
	}
	
}
