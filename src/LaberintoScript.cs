/*
 * Runs a three-round maze: each round builds a random left-to-right path through a grid of 5
 * columns by 4 rows, gives the path tiles the round's shape and an order number, and fills the
 * other tiles with the other two shapes. LaberintoBotonScript tiles report taps in order through
 * nextIndex and checkpage, which moves to the next page once every path tile has been tapped.
 * showObjetivo updates the progress bar, clears the old tiles, and then either builds the next
 * grid or, from page 4 on, starts the success screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaberintoScript : MonoBehaviour {

	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public GameObject prefab;
	public GameObject objetivo;
	public GameObject inicioImage;
	public GameObject finImage;
	public tk2dClippedSprite barrita;

	int inicio;
	int fin;
    /// <summary>
    /// Order number of the next path tile to be tapped; reset to 0 at the start of each round.
    /// </summary>
    public int nextIndex;
	public int page = 1;
	/// <summary>
	/// Set each round to the number of path tiles, so checkpage knows when all of them have been
	/// tapped.
	/// </summary>
	public int itemsPage = 9;

	// Use this for initialization
	void Start () {
		showInfo ();
		StartCoroutine (showObjetivo ());
	}

	public IEnumerator showObjetivo()
	{
		nextIndex = 0;

		// Uses page/4, so page 1 already shows the bar a quarter full and the star at -75.
		barrita.ClipRect = new Rect (new Vector2 (0, 0), new Vector2 (page/4f, 1));
		estrella.transform.localPosition = new Vector3 (-155 + page*80, estrella.transform.localPosition.y, estrella.transform.localPosition.z);

		yield return new WaitForSeconds (1.25f);
		// Removes the previous round's tiles one at a time by their clone name.
		do {
			DestroyImmediate (GameObject.Find ("prefab(Clone)"));
		} while(GameObject.Find ("prefab(Clone)"));

		if (page >= 4) {
			StartCoroutine (callSplash ());
			yield break;
		}

		string figura = string.Empty;

		switch (page) {
		case 1:
			figura = "fig_circulo";
			break;
		case 2:
			figura = "fig_cuadrado";
			break;
		case 3:
			figura = "fig_triangulo";
			break;
		}

		List<Vector3> camino = new List<Vector3>();
		objetivo.GetComponent<tk2dSprite> ().SetSprite (figura);
		objetivo.SetActive (true);
		// Start and end rows are 1 to 4; fin only picks the end sprite, while the end marker is
		// placed beside the path's last tile.
		inicio = Random.Range (1, 5);
		fin = Random.Range (1, 5);
		inicioImage.GetComponent<tk2dSprite> ().SetSprite ("inicio" + inicio);
		finImage.GetComponent<tk2dSprite> ().SetSprite ("fin" + fin);
		int inicioAux = inicio;
		int columnaAux = 1;
		int resPrev = -1;
		bool acabar = false;
		// On row 1 without a previous up, only right or down is drawn, and on row 4 without a
		// previous down, only up or right; after an up only up or right follows, and after a down
		// only right or down.
		do {

			int resultado;
			if(inicioAux == 1 && resPrev != 1)
			{
				resultado = Random.Range (2, 4);
			}
			else
				if(inicioAux == 4 && resPrev != 3)
			{
				resultado = Random.Range (1, 3);
			}
			else
				if(resPrev == 1 && resPrev != 3)
			{
				resultado = Random.Range (1, 3);
			}
			else
				if(resPrev == 3)
			{
				resultado = Random.Range (2, 4);
			}
			else
			{
				resultado = Random.Range (1, 4);
			}

			if (resultado == 1)
			{
				//arriba
				camino.Add(new Vector2(columnaAux, inicioAux -1));
				inicioAux--;
				resPrev = 1;
			}
			// A right step adds both the cell passed and the cell reached, so the column goes 1,
			// 3, 5 and the loop ends once it passes 4.
			if (resultado == 2)
			{
				//derecha
				camino.Add(new Vector2(columnaAux + 1, inicioAux));
				camino.Add(new Vector2(columnaAux + 2, inicioAux));
				columnaAux += 2;
				resPrev = -1;
			}
			if (resultado == 3)
			{
				//abajo
				camino.Add (new Vector2(columnaAux, inicioAux+1));
				inicioAux++;
				resPrev = 3;
			}

			if (columnaAux > 4)
			{
				acabar = true;
			}
			// Rows are clamped to 1 to 4 for the next step; cells already added outside the grid
			// are filtered out below.
			if (inicioAux <= 1)
			{
				inicioAux = 1;
				
			}
			if (inicioAux >= 4)
			{
				inicioAux = 4;
				
			}
		} while (!acabar);

		// The start cell gets order 0 and each kept cell the next number, so z holds the tap
		// order; cells outside 1 to 5 by 1 to 4 are dropped.
		List<Vector3> listaResolucion = new List<Vector3>();
		listaResolucion.Add (new Vector3 (1, inicio, 0));
		foreach (Vector2 auxVc in camino)
		{
			if(auxVc.x <= 5 && auxVc.y <= 4 && auxVc.x >= 1 && auxVc.y >= 1)
			{
				listaResolucion.Add(new Vector3 (auxVc.x,auxVc.y, listaResolucion.Count));
			}
		}
		itemsPage = listaResolucion.Count;
		int x = 250;
		int y = 552;

		int fila = 1;
		int columna = 1;

		// Lays out 20 tiles in 5 columns and 4 rows, 130 apart, from (250, 552); tile i=7 is
		// column 2 of row 2 at (380, 422).
		for (int i = 1; i <= 20; i++)
		{
			GameObject placeholdeAux = (GameObject)Instantiate(prefab);
			placeholdeAux.transform.position = new Vector3(x,y,-2);
			placeholdeAux.GetComponent<LaberintoBotonScript>().correcto = false;
			// Other tiles get one of the round's two other shapes at random; path tiles are
			// overwritten below with the target shape and their order number.
			if(System.Convert.ToBoolean(Random.Range(0,2)))
			{
				switch(page)
				{
				case 1:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("triangulo");
					break;
				case 2:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("triangulo");
					break;
				case 3:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("cuadrado");
					break;
				}
			}
			else
			{
				switch(page)
				{
				case 1:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("cuadrado");
					break;
				case 2:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("circulo");
					break;
				case 3:
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite ("circulo");
					break;
				}
			}
			foreach (Vector3 auxVc in listaResolucion)
			{
				if(auxVc.x == columna && fila == auxVc.y)
				{
					// The shape name is the part after the underscore, e.g. fig_cuadrado gives
					// cuadrado.
					placeholdeAux.GetComponent<tk2dSprite>().SetSprite (figura.Split('_')[1]);
					placeholdeAux.GetComponent<LaberintoBotonScript>().correcto = true;
					placeholdeAux.GetComponent<LaberintoBotonScript>().orden = (int)auxVc.z;
				}
			}

			if(columna == 1 && fila == inicio)
			{
				inicioImage.transform.position = new Vector3(placeholdeAux.transform.position.x-130,placeholdeAux.transform.position.y,
				                                             placeholdeAux.transform.position.z);
			}

			if(columna == 5)
			{
				if(fila == listaResolucion[listaResolucion.Count-1].y)
				{
					finImage.transform.position = new Vector3(placeholdeAux.transform.position.x+130,placeholdeAux.transform.position.y,
					                                          placeholdeAux.transform.position.z);
				}
			}
			
			x+= 130;
			if(i%5 == 0)
			{
				columna = 0;
				fila++;
				x = 250;
				y -= 130;
			}
			columna++;
			placeholdeAux.SetActive(true);
		}   
	
	}

	public void checkpage()
	{
		// Once nextIndex reaches the path length the round ends and the next page is built.
		if (nextIndex >= itemsPage) {
			page++;
			StartCoroutine (showObjetivo ());
		}
	}
	
	private void goBack()
	{
		Application.LoadLevel("JuegosSelectorScene");
	}

	private IEnumerator callSplash()
	{
		yield return new WaitForSeconds (0.75f);
		StartCoroutine (existo.GetComponent<ExitoScript> ().showExito ());
	}

	private void showInfo()
	{
		info.SetActive (true);
		info.GetComponent<InfoBoxScript> ().showInfoBox ();
	}
	
	private void hideInfo()
	{
		StartCoroutine (info.GetComponent<InfoBoxScript> ().hide ());
	}

}
