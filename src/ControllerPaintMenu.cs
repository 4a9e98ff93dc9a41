/*
 * Turns menu button events into SendMessage calls on the Painter object and keeps the current
 * tool, tip size (grosor) and color. Start lays out and adds colliders to the drawTiles sprites,
 * then initTool selects the brush with a medium tip and black. UpdateTile takes a tile index and a
 * texture, builds a runtime sprite collection for that tile on first use, and afterwards swaps
 * only the texture. Click_Clear empties those cached collections, so the next UpdateTile for a
 * tile builds a new one. The color selectors resend the tip that matches the stored grosor, so a
 * tip picked before a color stays in effect.
 */
using UnityEngine;

public class ControllerPaintMenu : MonoBehaviour {
	
	public GameObject Painter;
	public GameObject infoBox;
	
	public GameObject go_Menu;
	public GameObject go_PanelTools;
	public tk2dSprite[] drawTiles;
	private Camera viewCamera;
	
	public GameObject SheetController;
	
	private enum typeGrosor {
		fino,
		medio,
		goldo
	}

	private enum typeTool {
		pencil,
		rotu,
		wax,
		stickers,
		backgrounds,
		eraser
	}
	
	private int lastTool;
	private bool initialized = false;
	
	typeGrosor grosor;
	typeTool currentTool;
	
	/// <summary>
	/// Sizes spriteDataArray in Awake and bounds the loops in Start and Click_Clear, so drawTiles
	/// needs at least this many entries; with 1, the branches in Start for tiles 1 to 3 never run.
	/// </summary>
	int NUMTILES = 1;
	
	Color currentColor;
	
	tk2dSpriteCollectionData spriteData;
	tk2dSpriteCollectionData spriteData2;
	tk2dSpriteCollectionData[] spriteDataArray;
	
	/// <summary>
	/// Static, so every instance of this component shares one value.
	/// </summary>
	private static bool puntaFina = true;
	
	void Awake() {
		// Allocated in Awake because Awake runs before any Start, so the array exists even if
		// another object sends UpdateTile from its own Start.
		spriteDataArray = new tk2dSpriteCollectionData[NUMTILES];
	}
	
	// Use this for initialization
	void Start () {		
		float scaleX = 1;
		float scaleY = 1;
		
		float yoffset = 0.2f;
		float xoffset = 0f;
		for (int i = 0; i < NUMTILES; i++) {
			if (i == 2 || i == 3) {
				yoffset = 0f;
			}
			if (i == 1 || i == 3)
			{
				xoffset = 0.1f;
			}
			// The y term uses integer division and pairs tiles into rows: tile 0 lands at (0,
			// 2*512-0.2) = (0, 1023.8), and tile 1 at (512-0.1, 1023.8) = (511.9, 1023.8).
			drawTiles[i].transform.position = new Vector3((i % 2) * 512 - xoffset, (5 - i) / 2 * 512 - yoffset, drawTiles[i].transform.position.z);
			Debug.Log(Screen.height + " POSICION TILE " + (i + 1) + ": " + drawTiles[i].transform.position);
			BoxCollider boxCollider = drawTiles[i].gameObject.AddComponent<BoxCollider>();
			
			// Extents are half sizes, so this gives the box a depth of 0.4 in z, which lets ray
			// hits register on the flat sprite.
			Vector3 colliderExtents = boxCollider.extents;
			colliderExtents.z = 0.2f;
			boxCollider.extents = colliderExtents;
			
			drawTiles[i].scale = new Vector3(scaleX, scaleY, 1);
			// Applies to the next tile: unless that tile is 1 or 3, it is shifted +0.1 in x.
			xoffset = -0.1f;
		}
		
		viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
		
		if (viewCamera == null) {
			Debug.Log("No hay camara.");
		}
		Debug.Log("**************************************** current Platform " + tk2dSystem.CurrentPlatform);
		initTool();
	}
	
	private void initTool()
	{
		currentTool = typeTool.pencil;
		grosor = typeGrosor.medio;
		Painter.SendMessage("SelectBrush");		
		currentColor = Color.black;
	}
	
	public void Click_btnRotu()
	{
		Painter.SendMessage("SelectBrush");
		currentTool = typeTool.rotu;
	}
	
	public void Click_btnPencil()
	{
		Painter.SendMessage("SelectPencil");
		currentTool = typeTool.pencil;
	}
	
	public void Click_btnWax()
	{
		Painter.SendMessage("SelectWax");
		currentTool = typeTool.wax;
	}
	
	/// <summary>
	/// The eraser tool starts as the big eraser.
	/// </summary>
	public void Click_btnEraser()
	{
		currentTool = typeTool.eraser;
		Click_BigEraser();
	}
	
	public void Click_btnSticker()
	{
		currentTool = typeTool.stickers;
		lastTool = 0;
	}
	
	public void Click_btnBg()
	{		
		currentTool = typeTool.backgrounds;
		lastTool = 0;
	}
	
	public void Click_BigEraser()
	{
		lastTool = 0;
		Painter.SendMessage("SelectBigEraser");
	}
	
	public void Click_SmallEraser()
	{
		lastTool = 0;
		Painter.SendMessage("SelectSmallEraser");
	}
	
	public void Click_Clear()
	{
		Debug.Log("Click_Clear todo");
		// Nulling the cache makes the next UpdateTile create a fresh collection per tile; because
		// initialized stays true once set, the premultiplied material is not applied again to
		// rebuilt tiles.
		for (int i = 0; i < NUMTILES; i++) {
			spriteDataArray[i] = null;
		}
		Painter.SendMessage("ResetBackground");
        Painter.SendMessage("SelectBrush");
	}
	
	/// <summary>
	/// paramsArray[0] is the boxed tile index and must be below NUMTILES; paramsArray[1] is the
	/// Texture2D.
	/// </summary>
	public void UpdateTile(object[] paramsArray) {
		int tileId = (int)(paramsArray[0]);
		Texture2D texture = (Texture2D)paramsArray[1];
		
		tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
		
		if (spriteDataArray[tileId] == null) {
			spriteDataArray[tileId] = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, sz2, 
				new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
			
			// The premultiplied shader is set only until tile 3 has been updated once, after which
			// initialized stays true.
			if (!initialized) {
				spriteDataArray[tileId].premultipliedAlpha = true;
				spriteDataArray[tileId].material = new Material(Shader.Find("tk2d/PremulVertexColor"));
				spriteDataArray[tileId].material.mainTexture = texture;
   				spriteDataArray[tileId].materials[0] = spriteDataArray[tileId].material;
			}
		} else {
			// The collection is reused, so only the material texture changes; the sprite geometry
			// still comes from the first texture's size.
			spriteDataArray[tileId].material.mainTexture = texture;
		}
		
		tk2dSprite ts = drawTiles[tileId];
		ts.SetSprite(spriteDataArray[tileId], 0);
		if (tileId == 3) {
			initialized = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void selectSmallTip()
	{
		Debug.Log("Voy a decirle al painter que cambie el tamaño a fino");
		puntaFina = true;
		grosor = typeGrosor.fino;
		Painter.SendMessage("SelectSmallTip");
	}
	
	public void selectMediumTip()
	{
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina = false;
		grosor = typeGrosor.medio;
		Painter.SendMessage("SelectMediumTip");
	}
	
	public void selectBigTip()
	{
		Debug.Log("Voy a decirle al painter que cambie el tamaño a goldo");
		puntaFina = false;
		grosor = typeGrosor.goldo;
		Painter.SendMessage("SelectBigTip");
	}
	
	/// <summary>
	/// For example, after selectBigTip, selectColor(red) sends SelectBrush, then SetColor red, then
	/// SelectBigTip, so the brush keeps the big tip.
	/// </summary>
	public void selectColor(Color colorSelected)
	{
		lastTool = 1;
        Painter.SendMessage("SelectBrush");
        Painter.SendMessage("SetColor", colorSelected);
        currentColor = colorSelected;
		switch (grosor) {
		case typeGrosor.fino : Painter.SendMessage("SelectSmallTip"); break;
		case typeGrosor.medio : Painter.SendMessage("SelectMediumTip"); break;
		case typeGrosor.goldo : Painter.SendMessage("SelectBigTip"); break;
		}
	}
	
	/// <summary>
	/// Unlike selectColor, no tool message is sent; only the tip for the stored grosor and the
	/// color are sent.
	/// </summary>
	public void selectPencilColor(Color colorSelected)
	{
		lastTool = 2;
		switch (grosor) {
		case typeGrosor.fino : Painter.SendMessage("SelectSmallTip"); break;
		case typeGrosor.medio : Painter.SendMessage("SelectMediumTip"); break;
		case typeGrosor.goldo : Painter.SendMessage("SelectBigTip"); break;
		}
		Painter.SendMessage("SetColor", colorSelected);
		currentColor = colorSelected;
	}
	
	public void selectSmallTipPen()
	{
		puntaFina = true;
		grosor = typeGrosor.fino;
		Painter.SendMessage("SelectSmallTip");
	}
	
	public void selectMediumTipPen()
	{
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina = false;
		grosor = typeGrosor.medio;
		Painter.SendMessage("SelectMediumTip");
	}
	
	public void selectBigTipPen()
	{
		puntaFina = false;
		grosor = typeGrosor.goldo;
		Painter.SendMessage("SelectBigTip");
	}
	
	/// <summary>
	/// Same flow as selectPencilColor, but it uses the wax tip messages.
	/// </summary>
	public void selectWaxColor(Color colorSelected)
	{
		lastTool = 3;
		switch (grosor) {
		case typeGrosor.fino : Painter.SendMessage("SelectSmallWax"); break;
		case typeGrosor.medio : Painter.SendMessage("SelectMediumWax"); break;
		case typeGrosor.goldo : Painter.SendMessage("SelectBigWax"); break;
		}
		Painter.SendMessage("SetColor", colorSelected);
		currentColor = colorSelected;
	}
	
	public void selectSmallTipWax()
	{
		puntaFina = true;
		grosor = typeGrosor.fino;
		Painter.SendMessage("SelectSmallWax");
	}
	
	public void selectMediumTipWax()
	{
		Debug.Log("Voy a decirle al painter que cambie el tamaño a medio");
		puntaFina = false;
		grosor = typeGrosor.medio;
		Painter.SendMessage("SelectMediumWax");
	}
	
	public void selectBigTipWax()
	{
		puntaFina = false;
		grosor = typeGrosor.goldo;
		Painter.SendMessage("SelectBigWax");
	}
	
	/// <summary>
	/// Sends black without updating currentColor or currentTool.
	/// </summary>
	public void selectPencil()
    {
        Painter.SendMessage("SelectPencil");
        Color col = new Color(0f, 0f, 0f, 1f);
        Painter.SendMessage("SetColor", col);
    }
}
