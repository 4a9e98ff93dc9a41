/*
 * Runs a screen of pupil photo tiles stored in the database. reload rebuilds the grid from
 * DBManager, and an edit panel adds a pupil or changes one's name and photo. A selection mode lets
 * the user delete or print the marked tiles. reload is a coroutine restarted by save, cancelar and
 * goToDeleteOK, and the recargas counter lets a newer run stop an older one. Photos picked through
 * FileBrowser are copied into persistentDataPath and shown on the placeholder sprite, and printing
 * lays out up to four cards per landscape A4 page with iTextSharp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

public class AlumnosControllerScript : MonoBehaviour {
	
	public GameObject prefab, borrarBtn,imprimirBtn,anyadirBtn, botoneraControl, modificarScreen, aceptarBtn, cancelarBtn;
	public tk2dTextMesh nombreEditar,titulo, botonTxt;
	public tk2dUITextInput input;
	/// <summary>
	/// Name, photo path and identifier the edit panel works on; set by addJugador and
	/// modifyJugador, with fotoSelected also replaced in closeBrowser.
	/// </summary>
	private string fotoSelected, nameSelected;
	private int identSelected;
	
	/// <summary>
	/// Tiles built by the latest reload, in display order; selection mode and goToDeleteOK walk
	/// this list.
	/// </summary>
	private List<GameObject> alumnos;
	private tk2dSpriteCollectionData spriteData;
	public tk2dSprite placeholder;
	public tk2dUIScrollableArea manualScrollableArea;

	private bool borrando, seleccionActiva;
	/// <summary>
	/// Raised during reload to one past any stored identifier that exceeds it; it keeps its value
	/// between reloads and never decreases.
	/// </summary>
	private int nextIdentifier;

	private int estado = 0; // 0-> no borran ni imprimen. 1-> borran 2->imprimen
	private int recargas; // reloads started: an older one stops when a newer one starts
	// Use this for initialization
	
	void Start () {
		StartCoroutine(reload());
		borrando = false;
		titulo.text = string.Empty;
	}


	/// <summary>
	/// Returns as soon as the coroutine first yields, so tiles are still loading when the caller
	/// continues.
	/// </summary>
	public void reloadSync() {
		StartCoroutine(reload());
	}

	/// <summary>
	/// Clears the grid and rebuilds it from the users that have a photo, in reverse of the order
	/// the database returns them, loading each photo before placing the next tile.
	/// </summary>
	IEnumerator reload() {

		// After each photo loads, a mismatch with recargas means another reload has begun, so this
		// run destroys its pending tile and stops.
		int recarga = ++recargas;
		titulo.text = string.Empty;
		seleccionActiva = false;
		borrarBtn.SetActive(true);
		imprimirBtn.SetActive(true);
		botoneraControl.SetActive(false);

		alumnos = new List<GameObject>();
		
		// DestroyImmediate is needed here: a plain Destroy waits for the frame end, so Find would
		// keep returning the same tile and the loop would never end.
		while(GameObject.Find("prefab(Clone)")){
			DestroyImmediate(GameObject.Find("prefab(Clone)"));	
		}
		DBManager bbdd = new DBManager();
		int numero = 1;
		// The first tile sits at x 397 (310 plus originX 87), and each following tile moves 184 to
		// the right.
		int x = 310;
		int y = 0;
		float originX = 87;
		float originY = 562.5f;
		List<ActiveUser> used = new List<ActiveUser>();
		if (bbdd.GetActiveUserFromBD() != null) {
			foreach (ActiveUser a in bbdd.GetActiveUserFromBD())
			{
				if (nextIdentifier<a.identifier) {
					nextIdentifier = a.identifier+1;
				}
				// Users without a photo still raise nextIdentifier above but get no tile.
				if (!a.photo.Equals(string.Empty)) {
					used.Add(a);
				}
				
			}
			used.Reverse();

			foreach (ActiveUser a in used){
			GameObject layout = (GameObject)Object.Instantiate(prefab);
			layout.transform.localPosition = new Vector3(x+originX,y+originY,-0.1f);
			layout.GetComponent<AlumnoPrefabScript>().position = new Vector3(x+originX,y+originY,-0.1f);
			// Setting parent keeps the world position just set, so the coordinates above place the
			// tile in the world at the moment it joins the scrolling content.
			layout.transform.parent = manualScrollableArea.contentContainer.transform;
			
			layout.GetComponent<AlumnoPrefabScript>().deleteImage.SetActive(false);
			layout.GetComponent<AlumnoPrefabScript>().addButton.SetActive(true);
			layout.GetComponent<AlumnoPrefabScript>().nombre.gameObject.SetActive(true);
			
			
			layout.GetComponent<AlumnoPrefabScript>().usuario = a;
			
			layout.GetComponent<AlumnoPrefabScript>().nombre.text = a.name;
			layout.GetComponent<AlumnoPrefabScript>().imagenURL = a.photo;
			layout.GetComponent<AlumnoPrefabScript>().identifier = a.identifier;
			
			// Waits for this tile's photo, so tiles appear one at a time.
			yield return StartCoroutine(layout.GetComponent<AlumnoPrefabScript>().drawPhoto());
			if (recarga != recargas) {
				Destroy(layout);
				yield break;
			}

				
			
			layout.SetActive(true);

			layout.GetComponent<AlumnoPrefabScript>().puedeAnyadir =1;
			
			alumnos.Add(layout);

			x+=184;
			numero++;
			// numero starts at 1, so the first wrap comes after the third tile and then after
			// every fourth. The first row holds three tiles and later rows hold four, each row 130
			// lower and starting at x 213.
			if ((numero%4)==0) {
				y-=130;
				x =126;
			}

			}
			// Example: 5 tiles leave numero at 6, so the length is (6/4)*170+140 = 310 with
			// integer division.
			manualScrollableArea.ContentLength = ((numero/4)*170)+140;
		}
		Debug.Log("nextIdentifier: "+ nextIdentifier);
	}

	/// <summary>
	/// Prepares the panel for a new pupil with empty name and photo and identifier
	/// nextIdentifier+1, which save passes to updateUser.
	/// </summary>
	public void addJugador(){
		placeholder.gameObject.SetActive(false);
		input.Text = string.Empty;
		fotoSelected = string.Empty;
		nameSelected = string.Empty;
		identSelected = nextIdentifier+1;
		modificarScreen.SetActive(true);
	}

	/// <summary>
	/// Takes a name and a base identifier: the new pupil gets identifier+1 and nameSelected is set,
	/// while the text box still starts empty.
	/// </summary>
	public void addJugador(int identifier, string name, string photo){
		placeholder.gameObject.SetActive(false);
		input.Text = string.Empty;
		fotoSelected = string.Empty;
		nameSelected = name;
		identSelected = identifier+1;
		modificarScreen.SetActive(true);
		placeholder.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reached from a tile's modificar. It keeps the pupil's identifier so save updates that pupil,
	/// shows the stored photo and fills the text box.
	/// </summary>
	public void modifyJugador(int identifier, string name, string photo){
		placeholder.gameObject.SetActive(false);
		fotoSelected = photo;
		nameSelected = name;
		identSelected = identifier;
		StartCoroutine(drawPhoto(fotoSelected));
		modificarScreen.SetActive(true);
		input.Text = name;


	}

	void close(){
		modificarScreen.SetActive(false);
	}

	/// <summary>
	/// Saves the name from nombreEditar rather than nameSelected. The reload started afterwards
	/// abandons any reload still loading photos.
	/// </summary>
	void save(){
		DBManager bbdd = new DBManager();
		Debug.Log("nombreEditar.text: "+ nombreEditar.text+", fotoSelected: "+ fotoSelected + ", identSelected: "+ identSelected);
		bbdd.updateUser(nombreEditar.text,fotoSelected,identSelected);
		modificarScreen.SetActive(false);
		StartCoroutine(reload());
	}

	/// <summary>
	/// Enters selection mode: shows the confirm buttons, hides delete and print, and lets every
	/// current tile toggle its mark. Tiles start unmarked because drawPhoto deselects them when
	/// reload builds them.
	/// </summary>
	void seleccionarActivo(){
		botoneraControl.SetActive(true);
		seleccionActiva = true;
		borrarBtn.SetActive(false);
		imprimirBtn.SetActive(false);
		foreach (GameObject a in alumnos)
		{
			a.GetComponent<AlumnoPrefabScript>().modoSeleccionarActivo = seleccionActiva;
			if (!seleccionActiva) {
				
				a.GetComponent<AlumnoPrefabScript>().deseleccionar();
			}
		}
	}

	void goToDelete()
	{
		// estado decides what goToDeleteOK does with the marked tiles: 1 deletes them, 2 prints
		// them.
		estado = 1;
		titulo.text = "Seleccione las imágenes a borrar";
		seleccionarActivo();
	}

	void imprimirPussed(){
		estado = 2;
		titulo.text = "Seleccione las imágenes a imprimir";
		seleccionarActivo();

	}



	void cancelar(){
		estado = 0;
		titulo.text = "Mis imágenes";
		botoneraControl.SetActive(false);
		// reload rebuilds the tiles, which clears their marks and shows the delete and print
		// buttons again.
		StartCoroutine(reload());

		
	}

	/// <summary>
	/// With estado 1, removes each marked pupil's row and the file at its photo path; with 2,
	/// prints the marked pupils; with 0, returns at once. Either way the grid is then rebuilt from
	/// the database.
	/// </summary>
	void goToDeleteOK()
	{
		if (estado == 0) {
			return;
		}
		DBManager bbdd = new DBManager();
		botoneraControl.SetActive(false);
		if (estado == 1) {
			borrando = true;			
			foreach (GameObject a in alumnos){
				if (a.GetComponent<AlumnoPrefabScript>().seleccionado) {
					
					bbdd.deleteUser(a.GetComponent<AlumnoPrefabScript>().identifier);
					File.Delete(a.GetComponent<AlumnoPrefabScript>().imagenURL);
					
				}
				
			}
		}
		if (estado == 2) {
			List<ActiveUser> usuariosImprimir = new List<ActiveUser>();
			foreach (GameObject a in alumnos){
				if (a.GetComponent<AlumnoPrefabScript>().seleccionado) {
					usuariosImprimir.Add(a.GetComponent<AlumnoPrefabScript>().usuario);
				}
				
			}
			createPDF(usuariosImprimir);

		}
		StartCoroutine(reload());
}


	void showFileBrowser() {
		Debug.Log("showFileBrowser");
		// Blocks these buttons while the browser is open; closeBrowser turns them back on when
		// FileBrowser calls it with the chosen path.
		anyadirBtn.GetComponent<tk2dButton>().enabled = false;
		aceptarBtn.GetComponent<tk2dButton>().enabled = false;
		cancelarBtn.GetComponent<tk2dButton>().enabled = false;
		GetComponent<FileBrowser>().ShowBrowser("Seleccione una foto", new FileBrowser.FinishedCallback(closeBrowser)); 
		
	}
	
	
	private void closeBrowser(string path){
		placeholder.gameObject.SetActive(false);
		aceptarBtn.GetComponent<tk2dButton>().enabled = true;
		cancelarBtn.GetComponent<tk2dButton>().enabled = true;
		anyadirBtn.GetComponent<tk2dButton>().enabled = true;
		int size = 0;
		string nombreFoto = string.Empty;
		// Keeps only the text after the last backslash or slash. Example: C:\fotos\ana.png gives size 3
		// and ana.png.
		size = path.Split('\\','/').Length;
		nombreFoto = path.Split('\\','/')[size-1];
		Debug.Log("size: "+size + ", nombreFoto: "+ nombreFoto);

		string localFilePath = string.Format("{0}/{1}",Application.persistentDataPath, nombreFoto);

		// A stored file of that name that is not this pupil's own photo gets a numbered copy beside it.
		for (int n = 1; File.Exists(localFilePath) && localFilePath != fotoSelected; n++) {
			// Example: if ana.png belongs to another pupil, tries 1_ana.png, then 2_ana.png,
			// stopping at the first name that is free or equals fotoSelected.
			localFilePath = string.Format("{0}/{1}_{2}",Application.persistentDataPath, n, nombreFoto);
		}

		Debug.Log("vamos de origen: "+path +", destino: "+ localFilePath);
		// Overwrites only this pupil's own stored photo; each pupil keeps a file of its own.
		File.Copy(path,localFilePath, true);
		
		// fotoSelected now names the stored copy, and save writes that path to the database.
		fotoSelected = localFilePath; 
		StartCoroutine(drawPhoto(fotoSelected)); 
		
		
	}


	/// <summary>
	/// Loads the file into a texture and builds a one-sprite tk2d collection from it, anchored at
	/// its centre. It scales the placeholder to fit 351.02 by 165.02 and then shows it; on a load
	/// error the placeholder stays hidden as the callers left it.
	/// </summary>
	IEnumerator drawPhoto(string directoryPath){
		Debug.Log("drawPhoto");
		WWW coverDownload = new WWW("file:" + directoryPath );
		yield return coverDownload;
		if( coverDownload.error != null){ 
			Debug.Log("URL ERROR*********" + coverDownload.error); 
		} else {
			UnityEngine.Texture2D onlineTexture = coverDownload.texture;
			if(onlineTexture == null){
				Debug.Log("imagen vacia");
			}
			
			tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
			spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture( onlineTexture,sz2,
			                                                                     new Rect(0, 0, onlineTexture.width, onlineTexture.height), 
			                                                                     new Vector2(onlineTexture.width*0.5f, onlineTexture.height*0.5f) 
			                                                                     );
			
			placeholder.SetSprite(spriteData,0);
			placeholder.scale=new Vector3(1,1,1);
			Vector2 yourSizeInPixels = new Vector2(351.02f,165.02f);
			Vector3 nativeSize = placeholder.CurrentSprite.GetUntrimmedBounds().size;
			Vector2 scaleFinal;
			// Example: a sprite 351.02 wide and 330.04 tall gives ratios 1 and 0.5, so both axes
			// scale by 0.5.
			if (yourSizeInPixels.x/nativeSize.x < yourSizeInPixels.y/nativeSize.y) {
				scaleFinal = new Vector2(yourSizeInPixels.x/nativeSize.x,yourSizeInPixels.x/nativeSize.x);
			}
			else{
				scaleFinal = new Vector2(yourSizeInPixels.y/nativeSize.y,yourSizeInPixels.y/nativeSize.y);
			}
			placeholder.scale=new Vector3(scaleFinal.x,scaleFinal.y,1);
			placeholder.gameObject.SetActive(true);
		}
		coverDownload.Dispose();
		coverDownload = null;
		// Asks Unity to unload assets nothing references any more, which can include the textures
		// of earlier photos.
		Resources.UnloadUnusedAssets();
		yield return 0;
	}


	/// <summary>
	/// Writes imprimir.pdf into streamingAssetsPath. Users go in groups of four, each group on a
	/// landscape A4 page as a 2 by 2 grid of cards, and the file is opened with the system's
	/// handler when at least one user was given.
	/// </summary>
	private void createPDF(List<ActiveUser> usuariosImprimir){
		iTextSharp.text.Document mydoc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(),0,0,0,0);
	
		// The file is let go when the method ends, also when no page was written or building one failed.
		using FileStream salida = new FileStream (Application.streamingAssetsPath+"/imprimir.pdf", FileMode.Create);
		PdfWriter write = PdfWriter.GetInstance (mydoc, salida);
		mydoc.Open ();

		List<ActiveUser> dataTMP = new List<ActiveUser>();
		int count = 0;
		foreach (var a in usuariosImprimir) {
			dataTMP.Add(a);
			count++;
			
			// A group is drawn when it holds four users or when the last user has been added.
			// Example: 6 users give one page of 4 cards and one page of 2.
			if(dataTMP.Count == 4 ||(dataTMP.Count < 4 && usuariosImprimir.Count == count)){
				
				int hor = 0;
				int ver = 0;

				float xoffset = 48;

				foreach (var c in dataTMP) {
				
				Paragraph paragraph = new Paragraph ();
				paragraph.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
				
				//fondo
				string imageURL = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/tarjeta_imprimir.png";
				iTextSharp.text.Image fondo = iTextSharp.text.Image.GetInstance (imageURL);
				fondo.ScaleToFit(new Rectangle(0,0,364,259));
				// Each column hor moves a card 390 right and each row ver moves it 270 down,
				// starting from 48,310.
				fondo.SetAbsolutePosition(xoffset+(hor*390), 310-(ver*270));
				paragraph.Add (fondo);

				//boton cortar izq
				string cort1URL = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar1.png";
				iTextSharp.text.Image cort1 = iTextSharp.text.Image.GetInstance (cort1URL);
				cort1.SetAbsolutePosition(17,295);
				cort1.ScalePercent(50);
				paragraph.Add (cort1);
				
				//boton cortar dcha
				string cort2URL = "file://" + Application.streamingAssetsPath + "/HerramientaCaligrafia/cortar2.png";
				iTextSharp.text.Image cort2 = iTextSharp.text.Image.GetInstance (cort2URL);
				cort2.SetAbsolutePosition(415,17);
				cort2.ScalePercent(50);
				paragraph.Add (cort2);

				//foto
				if (c.photo.Length>2) {
					iTextSharp.text.Image foto = iTextSharp.text.Image.GetInstance (c.photo);

					Vector2 yourSizeInPixels;

					yourSizeInPixels = new Vector2(353,167);

					Vector2 nativeSize = new Vector2(foto.Width, foto.Height);
					
					Vector2 scaleFinal;
					if (yourSizeInPixels.x/nativeSize.x < yourSizeInPixels.y/nativeSize.y) {
						scaleFinal = new Vector2(yourSizeInPixels.x/nativeSize.x,yourSizeInPixels.x/nativeSize.x);
					}
					else{
						scaleFinal = new Vector2(yourSizeInPixels.y/nativeSize.y,yourSizeInPixels.y/nativeSize.y);
					}
					

					foto.ScaleAbsoluteWidth(foto.Width*scaleFinal.x); 
					foto.ScaleAbsoluteHeight(foto.Height*scaleFinal.y);
					// Centres the fitted photo in a 353 by 167 box whose corner is 54,397 for the
					// first card. Example: a 706 by 167 photo scales by 0.5 to 353 by 83.5 and
					// rises (167-83.5)/2 = 41.75.
					foto.SetAbsolutePosition(54+(hor*390)+( yourSizeInPixels.x-foto.Width*scaleFinal.x)*0.5f, 397-(ver*270)+( yourSizeInPixels.y-foto.Height*scaleFinal.y)*0.5f);

					paragraph.Add (foto);
				}


				//letras
				PdfContentByte cb = write.DirectContent;
				
				iTextSharp.text.Font arial = FontFactory.GetFont("Arial", 50, iTextSharp.text.BaseColor.BLACK);
				
				// One equal-width column per letter across 359 points (one empty column for an empty
				// name). Each cell is 82 high with side borders only.
				PdfPTable table = new PdfPTable(Mathf.Max(c.name.Length, 1));
				table.TotalWidth = 359;
				table.LockedWidth = true;
				
				foreach (var z in c.name) {
					PdfPCell celda = new PdfPCell(new Phrase(z.ToString(), arial));
					celda.UseVariableBorders = true;
					celda.FixedHeight = 82;
					celda.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;

					celda.VerticalAlignment = iTextSharp.text.Element.ALIGN_MIDDLE;
					celda.Border = 0;
					celda.BorderColorLeft = new iTextSharp.text.BaseColor(0.95686275f,0.2901961f,0.1882353f,1.0f);
					celda.BorderColorRight = new iTextSharp.text.BaseColor(0.95686275f,0.2901961f,0.1882353f,1.0f);
					celda.BorderWidthLeft = 2;
					celda.BorderWidthRight = 2;
					table.AddCell(celda);
				}
				// Draws straight onto the page content at the card's offset rather than through
				// mydoc.Add, so the letters land at an absolute position over the card.
				table.WriteSelectedRows (0, c.name.Length, -1, -1, (52+(hor*390)), (394-(ver*270)),cb);

				

				mydoc.Add (paragraph);

				hor++;
				// After two cards a row is full, so the order is top-left, top-right, bottom-left,
				// bottom-right.
				if (hor==2) {
					hor =0;
					ver++;
				}
				
				}
				dataTMP = new List<ActiveUser>();
				mydoc.NewPage();
			}
		}

		if (count>0) {
			mydoc.Close();
			
			string url;
			url = "file:///" + Application.streamingAssetsPath+"/imprimir.pdf";
			// Spaces become %20 so the file URL stays valid when the path contains them.
			Application.OpenURL(url.Replace(" ","%20"));

		}
	}
}
