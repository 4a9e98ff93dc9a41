/*
 * Runs a three-round drag-and-drop pattern game in which each round picks a shape set, shows two
 * pattern pieces and two guides in one of two orders, and tags every target slot with the sprite
 * it expects. Update feeds the first touch, or the mouse when no touch exists, into HandleTouch,
 * which lets a pattern piece be picked up as the floating objTocado, dragged and dropped on a
 * slot. A drop counts only when the slot's expected name equals the dragged sprite's name. Six
 * counted drops raise index, which the coroutine and the touch handler share, and start the next
 * round.
 */
using UnityEngine;
using System.Collections;

public class SeriesScript : MonoBehaviour {
	public tk2dClippedSprite barrita;
	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public GameObject patron1,patron2,guia1,guia2;
	public System.Collections.Generic.List<GameObject> sitios;
	public AudioSource soundAcierto,soundFallo;
	private int index;
	private int tocados;
	private string[] imagenes;
	public GameObject objTocado;


	// Use this for initialization
	void Start () {
		// Indexed by index - 1, so rounds 1 to 3 use these names in order; sprite names then get 1
		// or 2 appended, e.g. round 2 uses cuadrado1 and cuadrado2.
		imagenes = new string[3]{"circulo","cuadrado","triangulo"};
		index = 1;
		showInfo();
		StartCoroutine(showNewTarget());
	}

	private IEnumerator showNewTarget(){
		// Reset before the 2.25 s pause so the new round's count starts at zero.
		tocados = 0;	
		yield return new WaitForSeconds(2.25f);
		// After round 3 index is 4: the bar is filled, the star goes to -155 + 3 * 107.67, about
		// 168, and the success sequence runs instead of a new round.
		if(index >= 4){
			barrita.ClipRect = new Rect(new Vector2(0,0),new Vector2(1,1));
			estrella.transform.localPosition = new Vector3(-155 + (index - 1) * (323f/3f),estrella.transform.localPosition.y,estrella.transform.localPosition.z);
			StartCoroutine(existo.GetComponent<ExitoScript>().showExito());
			yield break;
		}
		foreach (GameObject auxGo in sitios){
			auxGo.GetComponent<tk2dSprite>().SetSprite("pixel_alfa");
		}
		// Random.Range with ints excludes the upper bound, so num is 1, 2 or 3 and the first
		// ordering is used one time in three.
		int num = Random.Range(1,4);
		Debug.Log("num: " + num);
		if(num == 1){
			patron1.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 1);
			patron2.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 2);
			guia1.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 2);
			guia2.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 1);
		}else{
			patron1.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 2);
			patron2.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 1);
			guia1.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 1);
			guia2.GetComponent<tk2dSprite>().SetSprite(imagenes[index - 1] + 2);		
		}
		guia1.SetActive(true);
		guia2.SetActive(true);
		// Slots are handled in pairs: even positions expect guide 1's sprite and odd positions
		// guide 2's. Each collider is re-enabled because a correct drop disables it. The list
		// needs an even count, since i + 1 is read.
		for (int i = 0; i < sitios.Count;){
			sitios[i].GetComponent<HelpSeriesScript>().image = guia1.GetComponent<tk2dSprite>().CurrentSprite.name;
			sitios[i + 1].GetComponent<HelpSeriesScript>().image = guia2.GetComponent<tk2dSprite>().CurrentSprite.name;
			sitios[i].GetComponent<BoxCollider2D>().enabled = true;
			sitios[i + 1].GetComponent<BoxCollider2D>().enabled = true;
			i += 2;
		}
		// Bar and star follow completed rounds, e.g. index 2 clips the bar to 1/3 and puts the
		// star at -155 + 1 * 107 = -48, since 323/3 is integer division here.
		barrita.ClipRect = new Rect(new Vector2(0,0),new Vector2((index - 1)/3f,1));
		estrella.transform.localPosition = new Vector3(-155 + (index - 1) * (323/3),estrella.transform.localPosition.y,estrella.transform.localPosition.z);
	}	

	// Update is called once per frame
	void Update () {
		// Only the first touch is read; the mouse drives the same handler, with id 10, only while
		// no touch is present.
		if (Input.touchCount > 0) {
			HandleTouch(Input.touches[0].fingerId, Camera.main.ScreenToWorldPoint(Input.touches[0].position), Input.touches[0].phase);
		}
		if (Input.touchCount == 0){
			
			// On the press frame both Began and Moved run, so a picked piece jumps to the pointer
			// at once.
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


	void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase){
		switch (touchPhase) {
		case TouchPhase.Began:
			// If both pattern colliders contain the point, patron2 wins because it is checked
			// last.
			if(patron1.GetComponent<BoxCollider2D>().OverlapPoint(touchPosition)){
				objTocado.GetComponent<tk2dSprite>().SetSprite(patron1.GetComponent<tk2dSprite>().CurrentSprite.name);
				objTocado.SetActive(true);
			}
			if(patron2.GetComponent<BoxCollider2D>().OverlapPoint(touchPosition)){
				objTocado.GetComponent<tk2dSprite>().SetSprite(patron2.GetComponent<tk2dSprite>().CurrentSprite.name);
				objTocado.SetActive(true);
			}			
			break;
		case TouchPhase.Moved:
			if(objTocado.activeSelf){
				objTocado.transform.position = new Vector3(touchPosition.x,touchPosition.y,-3);
			}
			break;
		case TouchPhase.Ended:
			if(objTocado.activeSelf){
				bool acierto = false;
				foreach (GameObject auxGo in sitios){
					// Each slot that contains the point and expects the dragged sprite counts; it
					// then shows that sprite and its collider is disabled, so it cannot count
					// twice.
					if(auxGo.GetComponent<BoxCollider2D>().OverlapPoint(touchPosition) && auxGo.GetComponent<HelpSeriesScript>().image.Equals(objTocado.GetComponent<tk2dSprite>().CurrentSprite.name)){
						auxGo.GetComponent<tk2dSprite>().SetSprite(objTocado.GetComponent<tk2dSprite>().CurrentSprite.name);
						auxGo.GetComponent<BoxCollider2D>().enabled = false;
						acierto = true;
						tocados ++;
					}
				}				
				// The dragged copy hides on every release, hit or miss, so a missed piece must be
				// picked up again from a pattern.
				objTocado.SetActive(false);
				if(acierto){
					soundAcierto.Play();
				}else{
					soundFallo.Play();
				}
				// Six correct drops end a round; after the third round index reaches 4 and
				// showNewTarget ends the game.
				if(tocados == 6){
					index ++;	
					StartCoroutine(showNewTarget());
				}
			}
			break;
		}
	}
	private IEnumerator callSplash(){
		float totalPantallas = 3.0f;
		barrita.ClipRect = new Rect(new Vector2(0,0),new Vector2(1,1));
		estrella.transform.localPosition = new Vector3(-155 + (index + 1) * (323 / totalPantallas),estrella.transform.localPosition.y,estrella.transform.localPosition.z);
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(existo.GetComponent<ExitoScript>().showExito());
	}
	
	private void goBack(){
		Application.LoadLevel("JuegosSelectorScene");
	}

	private void showInfo(){
		info.SetActive(true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}
	private void hideInfo(){
		StartCoroutine(info.GetComponent<InfoBoxScript>().hide());
	}
}
