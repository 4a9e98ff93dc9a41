/*
 * Runs a four-round pattern game: four pattern sprites show randomly drawn shapes, and the player
 * taps four buttons, each cycling through the round's shapes, until every button shows the shape
 * of its pattern. showNewObjetivo resets the buttons, picks the shape set (the first four shapes
 * in rounds 1 and 2, all six later), shuffles it and draws each pattern from it. tocado1 to
 * tocado4 step a button forward and call checkSolution, which raises page once per solved round
 * and schedules the next. Once page passes 4 the bar fills and the success screen starts.
 */
using System.Collections;
using System;
using UnityEngine;

public class FigurasScript : MonoBehaviour 
{
	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public GameObject botones1;
	public GameObject botones2;
	public GameObject botones3;
	public GameObject botones4;
	
	public GameObject patrin1;
	public GameObject patrin2;
	public GameObject patrin3;
	public GameObject patrin4;

	public tk2dClippedSprite barrita;
	public AudioSource acierto;

	/// <summary>
	/// Shape cycle for the current round; its shuffled order is the order the buttons step through.
	/// </summary>
	private string[] figurasUsadas;
	
	/// <summary>
	/// Kept as float so (page-1)/numpages divides as a fraction rather than as integers.
	/// </summary>
	private float page = 1;
	private float numpages = 4;
	// Set once a round is solved, until the next round's buttons are reset, so it counts once.
	private bool resuelto;

	private string[] figuras = {"circulo1", "circulo2", "cuadrado1", "cuadrado2", "triangulo1", "triangulo2"};
	// Use this for initialization
	void Start () {
		showInfo ();
		StartCoroutine (showNewObjetivo ());
	}

	private IEnumerator showNewObjetivo()
	{
		// Waits 1.25 s before every round, the first included.
		yield return new WaitForSeconds (1.25f);
		// page reaches 5 only after the fourth solve; the bar is then 4/4 full and the star at
		// -155 + 4*80.75 = 168.
		if (page > 4) {
			barrita.ClipRect = new Rect (new Vector2 (0, 0), new Vector2 ((page-1) / numpages, 1));
			estrella.transform.localPosition = new Vector3 (-155 + (page-1)*(323/numpages), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
			StartCoroutine (callSplash ());
			yield break;
		}
		// Buttons start on a toque sprite that is in no shape set, so the first tap shows the
		// set's first shape.
		botones1.GetComponent<tk2dSprite> ().SetSprite ("toque");
		botones2.GetComponent<tk2dSprite> ().SetSprite ("toque");
		botones3.GetComponent<tk2dSprite> ().SetSprite ("toque");
		botones4.GetComponent<tk2dSprite> ().SetSprite ("toque");
		resuelto = false;

		if (page == 1 || page == 2) {
			// A fresh array is made here, so shuffling it leaves figuras in its declared order for
			// rounds 1 and 2.
			figurasUsadas = new string[4];
			for (int i = 0; i < 4; i++)
			{
				figurasUsadas[i] = figuras[i];
			}
		}
		else
		{
			// This aliases figuras itself, so the shuffle below reorders that field as well.
			figurasUsadas = figuras;
		}

		for (int i = 0; i < figurasUsadas.Length; i++)
		{
			string tmp = figurasUsadas[i];
			int r = UnityEngine.Random.Range(i,figurasUsadas.Length);
			figurasUsadas[i] = figurasUsadas[r];
			figurasUsadas[r] = tmp;
		}
		// Each pattern is drawn on its own, so a shape may repeat and some shapes may not appear
		// at all.
		patrin1.GetComponent<tk2dSprite> ().SetSprite (figurasUsadas[UnityEngine.Random.Range(0, figurasUsadas.Length)]);
		patrin2.GetComponent<tk2dSprite> ().SetSprite (figurasUsadas[UnityEngine.Random.Range(0, figurasUsadas.Length)]);
		patrin3.GetComponent<tk2dSprite> ().SetSprite (figurasUsadas[UnityEngine.Random.Range(0, figurasUsadas.Length)]);
		patrin4.GetComponent<tk2dSprite> ().SetSprite (figurasUsadas[UnityEngine.Random.Range(0, figurasUsadas.Length)]);

		barrita.ClipRect = new Rect (new Vector2 (0, 0), new Vector2 ((page-1) / numpages, 1));
		estrella.transform.localPosition = new Vector3 (-155 + (page-1)*(323/numpages), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
	}

	private IEnumerator callSplash()
	{
		yield return new WaitForSeconds (0.75f);
		StartCoroutine (existo.GetComponent<ExitoScript> ().showExito ());
	}

	private void checkSolution()
	{
		if (!resuelto && patrin1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(botones1.GetComponent<tk2dSprite>().CurrentSprite.name) &&
		    patrin2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(botones2.GetComponent<tk2dSprite>().CurrentSprite.name) &&
		    patrin3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(botones3.GetComponent<tk2dSprite>().CurrentSprite.name) &&
		    patrin4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(botones4.GetComponent<tk2dSprite>().CurrentSprite.name)) {
			resuelto = true;
			acierto.Play();
			page++;
			StartCoroutine (showNewObjetivo ());
		}
	}
	
	private void tocado1()
	{
		int estado = -1;

		// Finds the button's current shape in the set; estado stays -1 while the button still
		// shows toque.
		for (int i = 0; i < figurasUsadas.Length; i++) {
			if(botones1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(figurasUsadas[i]))
			{
				estado = i; 
			}
		}
		Debug.Log (estado);
		// Wraps from the last shape, or from toque, to the first, e.g. with six shapes index 5
		// goes to 0; otherwise it steps to the next index.
		if (estado == -1 || estado >= figurasUsadas.Length - 1)
		{
			botones1.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[0]);
		}
		else
		{
			botones1.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[estado + 1]);
		}
		checkSolution();
	}

	
	private void tocado2()
	{
		// Same cycle as tocado1, applied to the second button.
		int estado = -1;
		
		for (int i = 0; i < figurasUsadas.Length; i++) {
			if(botones2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(figurasUsadas[i]))
			{
				estado = i; 
			}
		}
		
		Debug.Log (estado);
		if (estado == -1 || estado >= figurasUsadas.Length - 1)
		{
			botones2.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[0]);
		}
		else
		{
			botones2.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[estado + 1]);
		}
		checkSolution();
	}

	
	private void tocado3()
	{
		// Same cycle as tocado1, applied to the third button.
		int estado = -1;
		
		for (int i = 0; i < figurasUsadas.Length; i++) {
			if(botones3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(figurasUsadas[i]))
			{
				estado = i; 
			}
		}
		
		Debug.Log (estado);
		if (estado == -1 || estado >= figurasUsadas.Length - 1)
		{
			botones3.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[0]);
		}
		else
		{
			botones3.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[estado + 1]);
		}
		checkSolution();
	}

	
	private void tocado4()
	{
		// Same cycle as tocado1, applied to the fourth button.
		int estado = -1;
		
		for (int i = 0; i < figurasUsadas.Length; i++) {
			if(botones4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(figurasUsadas[i]))
			{
				estado = i; 
			}
		}
			
		Debug.Log (estado);
		if (estado == -1 || estado >= figurasUsadas.Length - 1)
		{
			botones4.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[0]);
		}
		else
		{
			botones4.GetComponent<tk2dSprite>().SetSprite(figurasUsadas[estado + 1]);
		}
		checkSolution();
	}

	private void goBack()
	{
		Application.LoadLevel("JuegosSelectorScene");
	}

	
	private void showInfo()
	{
		info.SetActive (true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}
	
	private void hideInfo()
	{
		StartCoroutine (info.GetComponent<InfoBoxScript>().hide());
	}
}
