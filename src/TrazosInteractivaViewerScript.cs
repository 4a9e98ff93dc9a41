/*
 * Runs a tracing exercise loaded from a per-unit, per-lesson folder in StreamingAssets, whose
 * info.plist lists the strokes, a demo hand path and an optional success image. Start builds one
 * TrazoObjectScript per stroke and loads two images: a visible one and a transparent overlay whose
 * polygon collider marks where tracing is allowed. HandleTouch enables the painter only when a
 * stroke's start zone is touched inside that area and completes the stroke when its end zone is
 * reached. When the finger leaves the area, the stroke's start zone moves to the last point
 * inside, so tracing resumes there. When listaTrazos is empty, Update runs showExito once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrazosInteractivaViewerScript : MonoBehaviour {

	public GameObject mano,exito,acierto,ultimoPunto;
	public tk2dTextMesh titulo;
	public ControllerPaintMenu menu;
	private PList hsPlist;
	public GameObject placeholder,painter;
	private Dictionary<object,object> trazo;
	private GameObject tapa;
	
	private int trazoId;
	private List<TrazoObjectScript> listaTrazos;
	private Vector3 ultimaPosValida;
	public InfoBoxScript info;
	private bool accionAntesExito;
	private bool acabado;
	// Use this for initialization
	void Start () {
		// painter is driven only by messages; drawing stays off until a stroke start is touched.
		painter.SendMessage("stopDrawing");
		painter.SendMessage("SelectFuckingBigPen");
		Color azul = new Color(0f, 0.584313750f, 0.86274510f);
		menu.selectColor(azul);
		ultimaPosValida = Vector3.zero;
		trazoId = -1;		
		// The format item index parses as 0 and the format pads with zeros, e.g. unit 3 and lesson
		// 7 give the folder C00003F07.
		string route = Application.streamingAssetsPath + "/Resources/FichasEspeciales/C" + string.Format ("{00000:00000}", GameState.Instance.ActiveUserUnit) + "F" + string.Format ("{00:00}", GameState.Instance.ActiveUserLesson) + "/info.plist";
		hsPlist = new PList(route);
		trazo = (Dictionary<object,object>)hsPlist["trazo"];
		if(trazo.ContainsKey("exito")){
			accionAntesExito = true;
		}
		int numTrazos = (int)trazo["numTrazos"];
		listaTrazos = new List<TrazoObjectScript>();
		// Strokes are read as trazo1 to trazoN; numbering from 1 keeps every identifier above 0,
		// so -1 can mean no active stroke.
		for(int i = 1; i <= numTrazos; i++){
			TrazoObjectScript objTr = new TrazoObjectScript();
			objTr.init((Dictionary<object,object>)trazo["trazo" + i],i);
			listaTrazos.Add(objTr);
		}
		StartCoroutine(showImage());
		StartCoroutine(showTapa());
		// The marker for a paused stroke pulses between its scale and 0.7 for as long as the scene
		// runs.
		iTween.ScaleTo(ultimoPunto, iTween.Hash("x",.7f, "y", .7f, "z", 1f, "easetype", iTween.EaseType.linear, "time", 1.0f, "loopType", "pingPong"));  
		info.gameObject.SetActive(true);
		info.showInfoBox();
	}

	/// <summary>
	/// Closing the info box also starts the hand demonstration.
	/// </summary>
	private void hideInfoBox(){
		StartCoroutine(info.hide());
		StartCoroutine(example());
	}

	private void goToMainView(){
		Application.LoadLevel("VisorFichasScene");
	}

	private void showInfoBox() {
		info.gameObject.SetActive(true);
		info.showInfoBox ();
	}

	void atrasFicha () {
		Application.LoadLevel("VisorFichasScene");
	}

	/// <summary>
	/// Moves the hand to the demo start over 1.5 s, then along start, any puntos entries in
	/// dictionary order, and end over 4 s; the hand hides after 4.5 s.
	/// </summary>
	private IEnumerator example(){
		yield return new WaitForSeconds(0.18f  );
		mano.SetActive(true);	
		Dictionary<object,object> animacion = (Dictionary<object,object>)trazo["animacion"];
		Dictionary<object,object> puntos = new Dictionary<object, object> ();
		yield return new WaitForSeconds(1.5f  );

		iTween.MoveTo(mano, iTween.Hash("x",float.Parse(((string)animacion["inicio"]).Split(new char[]{','})[0]), "y",float.Parse(((string)animacion["inicio"]).Split(new char[]{','})[1]), "z", 1f, "easetype", iTween.EaseType.linear, "time", 1.5f));  

		yield return new WaitForSeconds(2.0f  );
		// Start and end always take two slots and each puntos key adds one, e.g. three puntos give
		// five positions.
		int numeroPuntos = 2;
		if(animacion.ContainsKey("puntos")){
			numeroPuntos += ((Dictionary <object,object>)animacion["puntos"]).Keys.Count;
			puntos = (Dictionary<object,object>)animacion["puntos"]; 

		}
		Vector3[] positions= new Vector3[numeroPuntos];
		positions[0] = new Vector3(float.Parse(((string)animacion["inicio"]).Split(new char[]{','})[0]),float.Parse(((string)animacion["inicio"]).Split(new char[]{','})[1]),1);
		int index = 1;
		foreach (string key in puntos.Keys){
			positions[index] = new Vector3(float.Parse(((string)puntos[key]).Split(new char[]{','})[0]),float.Parse(((string)puntos[key]).Split(new char[]{','})[1]),1);
			index++;
		}
		positions[index] = new Vector3(float.Parse(((string)animacion["final"]).Split(new char[]{','})[0]),float.Parse(((string)animacion["final"]).Split(new char[]{','})[1]),1);
		
		
		iTween.MoveTo(mano, iTween.Hash("path", positions, "easetype", iTween.EaseType.linear, "time", 4f));
		yield return new WaitForSeconds(4.5f  );
		mano.SetActive(false);
	}

	
	/// <summary>
	/// The visible image uses a lower-left pivot, one pixel per world unit and position (-171, 0),
	/// the same as tapa, so the two line up.
	/// </summary>
	IEnumerator showImage(){
		titulo.text = "Observa la mano y sigue el trazo";
		string path = "file://" + Application.streamingAssetsPath + "/Resources/FichasEspeciales/C" + string.Format ("{00000:00000}", GameState.Instance.ActiveUserUnit) + "F" + string.Format ("{00:00}", GameState.Instance.ActiveUserLesson) + "/trazo_tapa.png";
		WWW www = new WWW (path);
		yield return www;
		SpriteRenderer spriterendererVal = placeholder.GetComponent<SpriteRenderer>();
		spriterendererVal.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0),1.0f);
		spriterendererVal.color = new Color(1f,1f,1f,1f);
		spriterendererVal.sortingOrder = 0;
		spriterendererVal.transform.position = new Vector2(-171.0f, 0.0f);		
	}
	
	
	IEnumerator showTapa(){
		string path = "file://" + Application.streamingAssetsPath + "/Resources/FichasEspeciales/C" + string.Format ("{00000:00000}", GameState.Instance.ActiveUserUnit) + "F" + string.Format ("{00:00}", GameState.Instance.ActiveUserLesson) + "/trazo.png";
		WWW www = new WWW (path);
		yield return www;
		Sprite mysprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0),1.0f);
		tapa = new GameObject("MySprite");	
		SpriteRenderer spriterendererVal = tapa.AddComponent<SpriteRenderer>();
		spriterendererVal.sprite = mysprite;
		// Alpha 0 hides the overlay; only its polygon collider is used, as the tracing area.
		spriterendererVal.color = new Color(1f,1f,1f,0f);
		tapa.transform.position = new Vector2(-171.0f, 0.0f);
		tapa.AddComponent<PolygonCollider2D>();
	}
	// Update is called once per frame
	void Update () {
		// An empty list means every stroke was completed; acabado keeps showExito from starting
		// again on later frames.
		if(listaTrazos.Count == 0){			
			if(!acabado){
				StartCoroutine(showExito());
			}
			return;
		}
		if (Input.touchCount > 0) {
			// Every active touch is passed on with its own phase; the mouse is used only when
			// there are none.
			for(int i = 0;i < Input.touchCount;i++){
				HandleTouch(Input.GetTouch(i).fingerId, Camera.main.ScreenToWorldPoint(Input.GetTouch (i).position), Input.GetTouch (i).phase);
			}
		}	
		if (Input.touchCount == 0){

			if(Input.GetMouseButtonDown(0)){
				HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Began);
			}
			if (Input.GetMouseButton (0)) {
				HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Moved);
			}

			if (Input.GetMouseButtonUp (0)) {
				HandleTouch(10, Camera.main.ScreenToWorldPoint(Input.mousePosition), TouchPhase.Ended);
			}    
		}


	}
	private IEnumerator showExito(){
		acabado = true;
		yield return new WaitForSeconds(0.25f  );
		// Only when info.plist has an exito entry: its img file is shown at its "x,y" pos, then
		// 0.8 s pass before the success object appears.
		if(accionAntesExito){
			Dictionary<object,object> exito = (Dictionary<object,object>)trazo["exito"];
			string path = "file://" + Application.streamingAssetsPath + "/Resources/FichasEspeciales/C" + string.Format ("{00000:00000}", GameState.Instance.ActiveUserUnit) + "F" + string.Format ("{00:00}", GameState.Instance.ActiveUserLesson) + "/" + exito["img"];
			WWW www = new WWW (path);
			yield return www;
			Sprite mysprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0),1.0f);
			GameObject imagenExito = new GameObject("MySpriteExito");	
			SpriteRenderer spriterendererVal = imagenExito.AddComponent<SpriteRenderer>();
			spriterendererVal.sprite = mysprite;
			imagenExito.transform.position = new Vector2(float.Parse(exito["pos"].ToString().Split(new char[]{','})[0]),float.Parse(exito["pos"].ToString().Split(new char[]{','})[1]));
			yield return new WaitForSeconds(0.8f  );
		}
		// this. is needed because the local dictionary named exito hides the field.
		this.exito.SetActive(true);	
	}

	void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase){
		// tapa is created only after the trazo.png load finishes, so touches before
		// then are ignored.
		if(tapa == null){
			return;
		}
		switch (touchPhase) {
		case TouchPhase.Began:
			if(tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition)){
				// With no active stroke, any stroke whose start zone is hit becomes active and is
				// marked painting by checkInitPoint; if several zones contain the touch, the last
				// one in the list sets trazoId.
				if(trazoId == -1){
					foreach (TrazoObjectScript objTrazo in listaTrazos) {
						if(objTrazo.checkInitPoint(touchPosition) > 0){
							trazoId = objTrazo.getIdentifier();
							ultimaPosValida = touchPosition;
							painter.SendMessage("canDrawDrawing");
						}
					}				
				}else{
					// A stroke is already active, so only a touch on that stroke's start zone,
					// possibly moved, resumes it and hides the marker.
					foreach (TrazoObjectScript objTrazo in listaTrazos) {
						if(objTrazo.checkInitPoint(touchPosition) == trazoId){
							ultimoPunto.SetActive(false);
							ultimaPosValida = touchPosition;
							painter.SendMessage("canDrawDrawing");
						}
					}
				}
			}else{
				// Touches that begin outside the tracing area never draw.
				painter.SendMessage("stopDrawing");
			}
			break;
		case TouchPhase.Moved:
			if(tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition)){
				// Kept so that leaving the area can move the stroke start back to the last point
				// inside.
				ultimaPosValida = touchPosition;
				if(trazoId != -1){
					int index = -1;
					int i = 0;
					foreach (TrazoObjectScript objTrazo in listaTrazos) {
						// Reaching the end zone of a stroke being painted completes it: drawing
						// stops, its zones are destroyed and the feedback plays at the touch.
						if(objTrazo.checkEndPoint(touchPosition) && objTrazo.painting){
							painter.SendMessage("stopDrawing");
							trazoId = -1;
							ultimoPunto.SetActive(false);
							objTrazo.painting = false;
							objTrazo.elimiaEsteTrazo();
							index = i;
							acierto.transform.position = new Vector3(touchPosition.x, touchPosition.y, acierto.transform.position.z);
							acierto.GetComponent<AudioSource>().Play();
							acierto.GetComponent<ParticleSystem>().Play();
						}
						i++;
					}
					
					// Removal waits until after the foreach, since changing a List while
					// enumerating it throws.
					if(index > -1){
						listaTrazos.RemoveAt(index);
					}
				}
			}else{
				painter.SendMessage("stopDrawing");
				// Leaving the area pauses the active stroke: its start zone moves to the last
				// point inside and the pulsing marker appears there, so tracing can resume only
				// from that spot.
				if(trazoId != -1){
					foreach (TrazoObjectScript objTrazo in listaTrazos) {
						if(objTrazo.getIdentifier() == trazoId && objTrazo.painting){
							objTrazo.moveInitPoint(ultimaPosValida);
							objTrazo.painting = false;
							ultimoPunto.transform.position = new Vector2(ultimaPosValida.x,ultimaPosValida.y);
							ultimoPunto.SetActive(true);
						}					
					}
				}
			}
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			painter.SendMessage("stopDrawing");
			// A release inside the area either completes the stroke at its end zone or pauses it
			// at the release point; trazoId stays set on a pause so only that stroke can resume.
			if(tapa.GetComponent<PolygonCollider2D>().OverlapPoint(touchPosition) && trazoId != -1){
				int index = -1;
				int i = 0;
				foreach (TrazoObjectScript objTrazo in listaTrazos) {
					
					if(objTrazo.checkEndPoint(touchPosition) && objTrazo.painting){
						trazoId = -1;
						ultimoPunto.SetActive(false);
						objTrazo.painting = false;
						objTrazo.elimiaEsteTrazo();
						index = i;
						acierto.transform.position = new Vector3(touchPosition.x, touchPosition.y, acierto.transform.position.z);
						acierto.GetComponent<AudioSource>().Play();
						acierto.GetComponent<ParticleSystem>().Play();
					}else if(objTrazo.getIdentifier() == trazoId && objTrazo.painting){
						objTrazo.moveInitPoint(touchPosition);
						objTrazo.painting = false;
						ultimoPunto.transform.position = new Vector2(touchPosition.x,touchPosition.y);
						ultimoPunto.SetActive(true);
					}
					i++;
				}
				

				
				if(index > -1){
					listaTrazos.RemoveAt(index);
				}
			}
			break;
		}
	}
}
