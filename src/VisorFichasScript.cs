/*
 * Shows one worksheet ("ficha") of the active unit at a time from StreamingAssets, using the
 * unit's fichas/info.plist to decide which tool buttons are enabled. indexFichas mirrors
 * GameState.Instance.ActiveUserLesson: each page change writes it back and refreshes the favourite
 * star through DBManager. showImage and showReverso share the placeholder sprite, spriteData and
 * the anverso flag, and both remove existing "SpriteCollection" objects before building a new
 * runtime collection from the loaded texture. While the info screen or the resources panel is
 * open, the painter is paused with SendMessage and page navigation is ignored. Interactive
 * activities look up a Card in notebook "C00001" and load a scene chosen by the card's type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Script que carga las fichas del plan de clase y permitirle interactuar con la ficha.
/// </summary>
public class VisorFichasScript : MonoBehaviour {

	public tk2dTextMesh name;
	public tk2dTextMesh fichaNum;
	public tk2dSprite placeholder;
	public GameObject atrasButton;
	public GameObject painter;
	public GameObject adelanteButton;
	public GameObject paleta;
	public GameObject favorito;
	public GameObject reversoImage;
	public ControllerPaintMenu controllerPintar;
	public List<GameObject> botonesRecursos;
	public GameObject orientacion;
	public GameObject trazo;
	public GameObject adaptacionCirriular;
	public GameObject recursosScene;
	public GameObject interactivaBtn;
	public GameObject fichaTools;
	public GameObject rubberButton;
	public GameObject infoScreen;

	/// <summary>
	/// 1-based number of the ficha on screen; starts from GameState.Instance.ActiveUserLesson and
	/// is written back after each navigation.
	/// </summary>
	private int indexFichas;
	/// <summary>
	/// Upper bound for navigation, read from the plist key "NumeroFichas".
	/// </summary>
	private int maxPagesFichas;

	/// <summary>
	/// Runtime sprite collection built from the last loaded image and assigned to the placeholder;
	/// overwritten on every load.
	/// </summary>
	private tk2dSpriteCollectionData spriteData;

	private Vector3 startPoint;
	/// <summary>
	/// True while the front side is shown; showReverso flips it and showImage always resets it to
	/// true.
	/// </summary>
	bool anverso;
	
	/// <summary>
	/// Parsed info.plist of the unit; besides "NumeroFichas" it holds one dictionary per ficha
	/// under a four-digit key such as "0003".
	/// </summary>
	private PList hsPlist;

	bool paletaOut;

	private Card card;
	/// <summary>
	/// Set by iniciaInteractiva; loadCard searches its cards.
	/// </summary>
	private Notebook notebookSelected;
	
	/// <summary>
	/// Inicializacion veriables.
	/// </summary>
	void Start () {

		anverso = true;

		paletaOut = true;

		string path = Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/info.plist";
		hsPlist = new PList(path);

		DBManager tempDB = new DBManager();
		// Sprite 7 is the filled star for a favourite lesson and 6 the empty one; adelante, atras
		// and toogleFav repeat the same check.
		if( tempDB.GetFavoritesLessons(GameState.Instance.ActiveUserAge, GameState.Instance.ActiveUserTrimestre, GameState.Instance.ActiveUserUnit,GameState.Instance.ActiveUserLesson) ){
			favorito.GetComponent<tk2dSprite>().SetSprite(7);
		}else{
			favorito.GetComponent<tk2dSprite>().SetSprite(6);
		}
		
		indexFichas = GameState.Instance.ActiveUserLesson;
		
		// Unboxing cast: the plist value must be a boxed int, otherwise an InvalidCastException is
		// thrown.
		maxPagesFichas = (int)hsPlist["NumeroFichas"];
		
		// The arrow buttons are hidden at the ends, e.g. when the viewer opens on ficha 1 or on
		// the last ficha.
		if (indexFichas == 1 || indexFichas < 1) {
			atrasButton.SetActive (false);
		}
		
		if (maxPagesFichas == indexFichas) {
			adelanteButton.SetActive (false);
		}
		
		name.text = Utilities.getTitle();
		
		// The image arrives on a later frame, while the title and the number label are set right
		// away.
		StartCoroutine(showImage());
		
		fichaNum.text = "FICHA " + indexFichas;
	}

	/// <summary>
	/// Metodo para salir del visor de fichas sin ninguna condicion.
	/// </summary>
	void atrasFicha(){
		Application.LoadLevel ("FichasSelector");
	}

	/// <summary>
	/// Muestra la siguiente ficha del plan de clase, evita si las condiciones de tope de fichas o si está abierta la sección información.
	/// </summary>
	void adelante(){

		// Returning early keeps the page from changing under an open overlay.
		if (infoScreen.activeSelf || recursosScene.activeSelf) {
			return;
		}

		if (indexFichas < maxPagesFichas) {
			// Painting is cleared before the index moves, so strokes drawn on one ficha do not
			// stay on the next one.
			cleanPaintingTool();
			indexFichas++;
			StartCoroutine( showImage() );
		}
		// Example: with 10 fichas, moving from 9 to 10 hides the forward button.
		if (indexFichas == maxPagesFichas || indexFichas > maxPagesFichas ) {
			adelanteButton.SetActive (false);
		}
		// The back button is always re-enabled here, even when the index did not change.
		atrasButton.SetActive (true);
		
		fichaNum.text = "FICHA " + indexFichas;
		
		// Written back so the favourite lookup below, and later scenes, use the new ficha.
		GameState.Instance.ActiveUserLesson = indexFichas;
		DBManager tempDB = new DBManager();
		if(tempDB.GetFavoritesLessons(GameState.Instance.ActiveUserAge, GameState.Instance.ActiveUserTrimestre, GameState.Instance.ActiveUserUnit,GameState.Instance.ActiveUserLesson) ){
			favorito.GetComponent<tk2dSprite>().SetSprite(7);
		}else{
			favorito.GetComponent<tk2dSprite>().SetSprite(6);
		}
	}

	/// <summary>
	/// Muestra la ficha anterior del plan de clase, verifica si el tope de posible ficha o si está abierta la sección info.
	/// </summary>
	void atras(){
		
		if (infoScreen.activeSelf || recursosScene.activeSelf) {
			return;
		}

		// Mirror of adelante: the index never goes below 1, and the forward button is always
		// re-enabled.
		if (indexFichas > 1) {
			cleanPaintingTool();
			indexFichas--;
			StartCoroutine(showImage());
		}
		if (indexFichas == 1 || indexFichas < 1) {
			atrasButton.SetActive (false);
		}
		adelanteButton.SetActive (true);
		
		fichaNum.text = "FICHA " + indexFichas;
		
		GameState.Instance.ActiveUserLesson = indexFichas;

		DBManager tempDB = new DBManager();
		if(tempDB.GetFavoritesLessons(GameState.Instance.ActiveUserAge, GameState.Instance.ActiveUserTrimestre, GameState.Instance.ActiveUserUnit,GameState.Instance.ActiveUserLesson) ){
			favorito.GetComponent<tk2dSprite>().SetSprite(7);
		}else{
			favorito.GetComponent<tk2dSprite>().SetSprite(6);
		}
	}

	/// <summary>
	/// Abre o cierra la sección información de la ficha actual.
	/// </summary>
	void toogleInfoScreen(){
	
		// Closing the screen lets the painter draw again; opening it stops drawing first.
		if (infoScreen.activeSelf) {
			painter.SendMessage("canDrawDrawing");
			infoScreen.SetActive(false);
		}
		else{
			// The URL is set before the object is activated. "{00:00}" pads the index to two
			// digits, e.g. ficha 3 gives "03_info.jpg".
			infoScreen.GetComponent<InfoScreenScript>().urlInfo = string.Format("file://"+ Application.streamingAssetsPath +"/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/"+string.Format("{00:00}", indexFichas)+"_info.jpg");
			painter.SendMessage("stopDrawing");
			infoScreen.SetActive(true);
		}
	}
	
	/// <summary>
	/// Carga la imagen del directorio local y crea un tk2dSpriteCollection con la misma para cargar en memoria, si existen entradas detecta y las muestra.
	/// </summary>
	public IEnumerator showImage(){
		
		// Every page starts on its front side with a clean drawing.
		cleanPaintingTool ();
		anverso = true;

		// The entry key is four digits, e.g. 3 gives "0003". Its string fields decide the state of
		// the four tool buttons below.
		Dictionary<object, object> infoFicha = (Dictionary<object, object>)hsPlist[string.Format("{0:0000}", indexFichas)];

		// Each tool button is enabled at full alpha when its field is non-empty; otherwise it is
		// disabled and drawn at half alpha.
		if( !((string)infoFicha["ActividadInteractica"]).Equals(string.Empty) ){
			interactivaBtn.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			interactivaBtn.GetComponent<tk2dButton>().enabled = true;
		}else{
			interactivaBtn.GetComponent<tk2dButton>().enabled = false;
			interactivaBtn.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
		}
		
		if( !((string)infoFicha["adaptacion"]).Equals(string.Empty) ){
			adaptacionCirriular.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			adaptacionCirriular.GetComponent<tk2dButton>().enabled = true;
		}else{
			adaptacionCirriular.GetComponent<tk2dButton>().enabled = false;
			adaptacionCirriular.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
		}
		
		if( !((string)infoFicha["orientacion"]).Equals(string.Empty) ){
			orientacion.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			orientacion.GetComponent<tk2dButton>().enabled = true;
		}else{
			orientacion.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
			orientacion.GetComponent<tk2dButton>().enabled = false;
		}
		
		if( !((string)infoFicha["trazo"]).Equals(string.Empty) ){
			trazo.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			trazo.GetComponent<tk2dButton>().enabled = true;
		}else{
			trazo.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
			trazo.GetComponent<tk2dButton>().enabled = false;
		}

		// The back side exists only as a separate "NN_2.jpg" file, and its presence decides the
		// reverse button state.
		string path = string.Format(Application.streamingAssetsPath +"/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/"+string.Format("{00:00}", indexFichas)+"_2.jpg");

		if (!File.Exists(path)){
			reversoImage.GetComponent<tk2dButton>().enabled = false;
			reversoImage.GetComponent<tk2dSprite>().color = new Vector4(1, 1, 1, 0.3f);

		}
		else{
			reversoImage.GetComponent<tk2dButton>().enabled = true;
			reversoImage.GetComponent<tk2dSprite>().color = new Vector4(1, 1, 1, 1);
			// Sprite 1 restores the reverse button after showReverso may have switched it to 15.
			reversoImage.GetComponent<tk2dSprite>().SetSprite(1);
		}

		WWW coverDownload=new WWW("file:"+ Application.streamingAssetsPath +"/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/"+string.Format("{00:00}", indexFichas)+".jpg");

		// The coroutine waits here until the local file is read.
		yield return coverDownload;
		
		// On error nothing is replaced, so the previous image stays on screen.
		if(coverDownload.error != null){
			Debug.Log("URL ERROR*********"+coverDownload.error);
		}
		else{
			
			Texture2D onlineTexture = coverDownload.texture;

			if (onlineTexture == null){
				Debug.Log("imagen vacia");
			}
	
			tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();

			// Find returns only one object per call, so the loop removes every duplicate.
			// DestroyImmediate is required: with a deferred Destroy, Find would keep returning the
			// same object and the loop would not end.
			while( GameObject.Find("SpriteCollection") ){
				DestroyImmediate( GameObject.Find("SpriteCollection") );
			}

			// The anchor is the centre of the texture, e.g. a 1024x768 image gets the anchor (512,
			// 384).
			spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(onlineTexture, sz2, new Rect(0, 0, onlineTexture.width, onlineTexture.height), new Vector2(onlineTexture.width * 0.5f, onlineTexture.height * 0.5f));

			placeholder.SetSprite(spriteData, 0);

			placeholder.scale = new Vector3(0.77f, 0.77f, 1);
		}

		// Releasing the request and unloading unused assets frees the textures of previous pages.
		coverDownload.Dispose();
		coverDownload = null;
		Resources.UnloadUnusedAssets();
		

		
	}

	/// <summary>
	/// Muestra la escena de los recursos de la ficha actual, evalúa las entradas de la ficha.
	/// </summary>
	void showRecursosScene(){
		
		Dictionary<object, object> infoFicha = (Dictionary<object, object>)hsPlist[string.Format("{0:0000}", indexFichas)];

		// The same button both opens and closes the panel, pausing or resuming the painter to
		// match.
		if (recursosScene.activeSelf) {
			recursosScene.SetActive(false);
			painter.SendMessage("canDrawDrawing");
		}
		else{
			painter.SendMessage("stopDrawing");
			int index = 0;
			// All buttons are hidden first so buttons from an earlier ficha with more resources do
			// not stay visible.
			foreach (GameObject boton in botonesRecursos) {
				boton.SetActive(false);
			}

			// "orientacion" is a comma-separated list of file names that fill the buttons in
			// order. More entries than buttons makes the List indexer throw
			// ArgumentOutOfRangeException.
			foreach (string auxStr in ((string)infoFicha["orientacion"]).Split(',')) {
				Debug.Log("auxStr: "+ auxStr);

				// The extension is the text after the first dot: "pdf" gets sprite 17, anything
				// else 16. A name without a dot throws IndexOutOfRangeException.
				if (auxStr.Split('.')[1].Equals("pdf")) {
					botonesRecursos[index].GetComponent<tk2dSprite> ().SetSprite (17);
				} else {
					botonesRecursos[index].GetComponent<tk2dSprite> ().SetSprite (16);
				}
				// Example for ficha 3: "Ficha_03_Guia_docente.pdf" gives "Ficha_03_Guia_docente",
				// then "Guia_docente", then the label "Guia docente".
				botonesRecursos[index].GetComponentInChildren<tk2dTextMesh>(true).text = auxStr.Split('.')[0].Replace("Ficha_"+string.Format("{00:00}", indexFichas)+"_"  , string.Empty).Replace("_" , " ");
				// ResourcesGoScript opens this URL after escaping spaces as %20.
				botonesRecursos[index].GetComponent<ResourcesGoScript>().url = "file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/" + auxStr;
				botonesRecursos[index].SetActive(true);
				index++;
			}
			recursosScene.SetActive(true);
		}

	}
	
	/// <summary>
	/// Abre el visor de trazo.
	/// </summary>
	void goToTrazo(){
		
		Dictionary<object, object> infoFicha = (Dictionary<object, object>)hsPlist[string.Format("{0:0000}", indexFichas)];

		// "trazo" must hold an integer string, or int.Parse throws. showImage disables the button
		// when the field is empty.
		GameState.Instance.ActiveUserAuxiliarIndex = int.Parse((string)infoFicha["trazo"]);
		Application.LoadLevel ("TrazoViewer");
	}
	
	/// <summary>
	/// Abre la actividad sea pdf o video.
	/// </summary>
	void showAdaptacion(){

		Dictionary<object, object> infoFicha = (Dictionary<object, object>)hsPlist[string.Format("{0:0000}", indexFichas)];

		Debug.Log("file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/" + (string)infoFicha["adaptacion"]);
		// Spaces are escaped so OpenURL gets a valid file URL.
		Application.OpenURL(("file:///" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/" + (string)infoFicha["adaptacion"] ).Replace(" " , "%20") );
	}

	/// <summary>
	/// Animacion del boton rubber, no tiene ninguna funcionalidad.
	/// </summary>
	void Click_btnEraser(){
		rubberButton.GetComponent<tk2dSprite>().SetSprite(20);
	}

	/// <summary>
	/// Animacion de regreso boton de rubber, no tiene ninguna funcionalidad.
	/// </summary>
	void limpiaTool(){
		rubberButton.GetComponent<tk2dSprite>().SetSprite(22);
	}

	/// <summary>
	/// Modifica el sprite del botón de pintura para acompañar la paleta de pintura.
	/// </summary>
	public void mostrarPaleta(){
		// Sprite 2 puts the rubber button back in its paint-palette look.
		rubberButton.GetComponent<tk2dSprite>().SetSprite(2);
	}

	/// <summary>
	/// Envía mensaje de limpieza del script de pintura para reiniciarlos.
	/// </summary>
	void cleanPaintingTool(){
		// Called before every page or side change, so drawings always belong to a single image.
		controllerPintar.Click_Clear();
	}

	/// <summary>
	/// Alterna un plan de clase como favorito y cambia el estado de la estrella.
	/// </summary>
	void toogleFav(){
		DBManager tempDB = new DBManager();
		// The state is toggled first and then read back, so the star shows what is stored rather
		// than an assumed flip.
		tempDB.ToggleAsFavoriteLesson(GameState.Instance.ActiveUserAge, GameState.Instance.ActiveUserTrimestre, GameState.Instance.ActiveUserUnit, GameState.Instance.ActiveUserLesson);
		if( tempDB.GetFavoritesLessons(GameState.Instance.ActiveUserAge, GameState.Instance.ActiveUserTrimestre, GameState.Instance.ActiveUserUnit,GameState.Instance.ActiveUserLesson) ){
			favorito.GetComponent<tk2dSprite>().SetSprite(7);
		}else{
			favorito.GetComponent<tk2dSprite>().SetSprite(6);
		}
	}

	/// <summary>
	/// Muestra el reverso de la ficha actual, verifica si existe el archivo antes de intentar descargarlo.
	/// </summary>
	public IEnumerator showReverso(){
		cleanPaintingTool ();
		
		// Removes every instance of this prefab, using the same Find/DestroyImmediate loop as
		// showImage.
		while( GameObject.Find("SrikerPrefabFicha(Clone)") ){
			DestroyImmediate( GameObject.Find("SrikerPrefabFicha(Clone)") );
		}
		
		string path = string.Format(Application.streamingAssetsPath +"/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/"+string.Format("{00:00}", indexFichas)+"_2.jpg");
		
		// When there is no back image the call does nothing except the final yield.
		if(File.Exists(path)){
			// On the front side it loads the back image and gives the button sprite 15. On the
			// back side it restarts showImage, which returns to the front and resets the button
			// sprite.
			if(anverso){
				anverso = false;
				reversoImage.GetComponent<tk2dSprite>().SetSprite(15);
				WWW coverDownload = new WWW("file:" + Application.streamingAssetsPath + "/unidad" + GameState.Instance.ActiveUserUnit + "/fichas/" + string.Format("{00:00}", indexFichas) + "_2.jpg");
				yield return coverDownload;
				
				if(coverDownload.error != null){
					Debug.Log("URL ERROR*********"+coverDownload.error);
				}
				else{
					
					Texture2D onlineTexture = coverDownload.texture;
					
					if (onlineTexture == null){
						Debug.Log("imagen vacia");
					}
					
					tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
					
					while( GameObject.Find("SpriteCollection") ){
						DestroyImmediate( GameObject.Find("SpriteCollection") );
					}
					
					spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(onlineTexture, sz2, new Rect(0, 0, onlineTexture.width, onlineTexture.height), new Vector2(onlineTexture.width * 0.5f, onlineTexture.height * 0.5f));
					
					placeholder.SetSprite(spriteData, 0);
					
					placeholder.scale = new Vector3(0.77f, 0.77f, 1);
				}
				
				coverDownload.Dispose();
				coverDownload = null;
				Resources.UnloadUnusedAssets();
			}
			else{
				anverso = true;				
				StartCoroutine(showImage());
			}
		}
		
		yield return 0;
	}

	/// <summary>
	/// Inicia el visor de actividades interactivas.
	/// </summary>
	void goInteractiva(){
		
		Dictionary<object, object> infoFicha = (Dictionary<object, object>)hsPlist[string.Format("{0:0000}", indexFichas)];
		
		Debug.Log((string)infoFicha["ActividadInteractica"]);
		// iniciaInteractiva must run first because loadCard searches notebookSelected.
		iniciaInteractiva();
		StartCoroutine(loadCard((string)infoFicha["ActividadInteractica"]));
	}
	
	void iniciaInteractiva(){
		// The notebook list is read lazily on first use.
		if( NotebooksController.notebookList == null ){
			NotebooksController.readNotebooks();
		}
		
		// The last notebook with ID "C00001" wins; if none matches, notebookSelected keeps its
		// previous value.
		foreach (Notebook notebookAux in NotebooksController.notebookList) {
			if(notebookAux.NotebookID.Equals("C00001")){
				GameState.Instance.CurrentNotebookCode = notebookAux.NotebookID;
				notebookSelected = notebookAux;
			}
		}
	}
	
	/// <summary>
	/// Carga la actividad interactiva.
	/// </summary>
	/// <param name="ficha">Ficha.</param>
	public IEnumerator loadCard(string ficha){
		
		// These three folder names open dedicated scenes directly, without a card lookup.
		if( ficha.Equals("C00001F05") || ficha.Equals("C00001F07")){
			StartCoroutine(loadCardFromFadeScene ("TrazoInteractivoViewer"));
			yield break;
		}
		
		if(ficha.Equals("C00001F11")){
			StartCoroutine(loadCardFromFadeScene ("MisImagenesActivityViewer"));
			yield break;
		}

		// The last card whose FolderName matches is used; with no match, card keeps its previous
		// value.
		foreach (Card cardAux in NotebooksController.notebooksInWorkbooks(notebookSelected)) {
			if (cardAux.FolderName.Equals(ficha)) {
				card = cardAux;
				Debug.Log("notebook: " + card.FolderName);
			}
		}
		
		GameState.Instance.CurrenCard = card;

		yield return new WaitForSeconds(0.1f);

		// The card type picks the scene. Both an unordered "Arrastre" and "Puzzle" open the
		// "Arrastre" scene, and types not listed load nothing.
		if (card.Type.Equals("Arrastre") && !card.HasOrder) {
			StartCoroutine(loadCardFromFadeScene("Arrastre"));
		} else if (card.Type.Equals("Translation")) {
			StartCoroutine(loadCardFromFadeScene("SeleccionOrdenadoTexto"));
		} else if (card.Type.Equals("Seleccion")) {
			StartCoroutine(loadCardFromFadeScene("SeleccionObjetivos"));
		} else if (card.Type.Equals("Memory")) {
			StartCoroutine(loadCardFromFadeScene("Memory"));
		} else if (card.Type.Equals("Trazo")) {
			StartCoroutine(loadCardFromFadeScene("Trazo"));
		} else if (card.Type.Equals("Difference")) {
			StartCoroutine(loadCardFromFadeScene("Differences"));
		} else if (card.Type.Equals("Pintar")) {
			StartCoroutine(loadCardFromFadeScene("Paint"));			
		} else if (card.Type.Equals("Count")) {
			StartCoroutine(loadCardFromFadeScene("Contar"));
		} else if (card.Type.Equals("Ahorcado")) {
			StartCoroutine(loadCardFromFadeScene("Ahorcado"));
		} else if (card.Type.Equals("Crucigrama")) {
			StartCoroutine(loadCardFromFadeScene("Crucigrama"));
		} else if (card.Type.Equals("Laberinto")) {
			StartCoroutine(loadCardFromFadeScene("Laberinto"));
		} else if (card.Type.Equals("Wordsearch")) {
			StartCoroutine(loadCardFromFadeScene("SopaLetrasScene"));
		} else if (card.Type.Equals("Puzzle")) {
			StartCoroutine(loadCardFromFadeScene("Arrastre"));
		} else if( card.Type.Equals("SelectPaint")){
			StartCoroutine(loadCardFromFadeScene("PintarSeleccion"));
		} else if (card.Type.Equals("Arrastre")) {
			if (card.HasOrder){
				Debug.Log("Cargo la escena de seleccionArrastreOrdenado...");
				StartCoroutine(loadCardFromFadeScene("SeleccionArrastreOrdenadoInternacional"));
			}else{
				Debug.Log("Cargo la escena de seleccionArrastre...");
				StartCoroutine(loadCardFromFadeScene("Arrastre"));
			}
		} else if (card.Type.Equals("Memory")) {
			StartCoroutine(loadCardFromFadeScene("Memory"));
		} else if (card.Type.Equals("Difference")) {
			StartCoroutine(loadCardFromFadeScene("Differences"));
		} else if(card.Type.Equals("Ahorcado")){
			StartCoroutine(loadCardFromFadeScene("Ahorcado"));
		} else if(card.Type.Equals("Libre")){
			StartCoroutine(loadCardFromFadeScene("Libre"));
		}
	}
	
	/// <summary>
	/// Waits one frame before loading the scene.
	/// </summary>
	IEnumerator loadCardFromFadeScene(string sceneName){
		yield return 0;
		Application.LoadLevel(sceneName);
	}

}
