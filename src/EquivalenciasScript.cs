/*
 * Runs a three-round matching game in which a number, a hand picture and a dot picture, each
 * cycling through 1 to 3, must all show the same value. Start shuffles the three targets, and
 * showNewTarget sets up each round: one image is fixed to the round's target with its buttons
 * hidden, while the other two reset to a 0 placeholder. The mas and menos handlers step an image
 * up or down with wrap-around and then call checkEquiv, which plays the success sound and advances
 * the page on a match. After the third round the progress bar is full and the success screen
 * starts.
 */
using System.Collections;
using System;
using UnityEngine;

public class EquivalenciasScript : MonoBehaviour 
{
	/// <summary>
	/// Target values for rounds 1 to 3, in random order once Start has run.
	/// </summary>
	String[] abcdario;
	public GameObject info;
	public GameObject existo;
	public GameObject estrella;
	public GameObject botones1;
	public GameObject botones2;
	public GameObject botones3;
	public tk2dSprite img1;
	public tk2dSprite img2;
	public tk2dSprite img3;
	public tk2dClippedSprite barrita;
	public AudioSource acierto;

	private int page = 1;

	// Use this for initialization
	void Start () 
	{
		showInfo ();
		abcdario = new string[] { "1", "2", "3"};
		// Fisher–Yates shuffle: each slot swaps with a random slot from itself to the end, as the
		// int overload of Random.Range excludes its maximum.
		for (int x = 0; x < abcdario.Length; x++) {
			String temp = abcdario [x];                
			int other = UnityEngine.Random.Range (x, abcdario.Length);
			abcdario [x] = abcdario [other];
			abcdario [other] = temp;
		}
		Debug.Log ("abcdario: " + abcdario.ToString());
		StartCoroutine (showNewTarget ());

	}
	
	private IEnumerator showNewTarget ()
	{
		yield return new WaitForSeconds (0.5f);
		float totalPantallas = 3;
		// The bar fills to (page-1)/3 and the star moves 323/3 per round from -155, so on page 4
		// the bar is full and the star sits at 168.
		barrita.ClipRect = new Rect (new Vector2 (0, 0), new Vector2 ((page - 1) / totalPantallas, 1));
		estrella.transform.localPosition = new Vector3 (-155 + (page - 1) * (323 / totalPantallas), estrella.transform.localPosition.y, estrella.transform.localPosition.z);
		if (page >= 4) {
			StartCoroutine (callSplash ());
			yield break;
		}
		// Each case hides the buttons of the image fixed to the target and shows the other two,
		// e.g. page 2 with target 3 fixes 3_mano and hides its buttons.
		switch (page) {
		case 1:
			botones1.SetActive (false);
			botones2.SetActive (true);
			botones3.SetActive (true);
			img1.SetSprite (abcdario [page - 1]);
			img2.SetSprite ("0_mano");
			img3.SetSprite ("0_puntos");
			break;
		case 2:
			botones1.SetActive (true);
			botones2.SetActive (false);
			botones3.SetActive (true);
			img2.SetSprite (abcdario [page - 1] + "_mano");
			img1.SetSprite ("0");
			img3.SetSprite ("0_puntos");
			break;
		case 3:
			botones1.SetActive (true);
			botones2.SetActive (true);
			botones3.SetActive (false);
			img3.SetSprite (abcdario [page - 1] + "_puntos");
			img2.SetSprite ("0_mano");
			img1.SetSprite ("0");
			break;
		}

	}

	private void checkEquiv()
	{
		Debug.Log ("Bien: " + img1.CurrentSprite.name.Equals(img2.CurrentSprite.name.Split ('_') [0].Equals (img3.CurrentSprite.name.Split ('_') [0])));
        Debug.Log ("Img1: " + img1.CurrentSprite.name + ", Img2: " + img2.CurrentSprite.name.Split ('_') [0] + " ,Img3: " + img3.CurrentSprite.name.Split ('_') [0]);
		// Compares the numbers before the underscore; the 0 placeholder never equals the fixed
		// target of 1 to 3, so a round passes only after both free images have been set.
		if (int.Parse(img1.CurrentSprite.name) == int.Parse(img2.CurrentSprite.name.Split ('_') [0]) &&
			int.Parse(img2.CurrentSprite.name.Split ('_') [0]) == int.Parse(img3.CurrentSprite.name.Split ('_') [0])) {
			acierto.Play();
			page++;
			StartCoroutine(showNewTarget());
		}
	}

	private void masImg1()
	{
		// Cycles 1, 2, 3, then back to 1; from the 0 placeholder a step up gives 1.
		if (int.Parse(img1.CurrentSprite.name) < 3) {
			img1.SetSprite((int.Parse(img1.CurrentSprite.name)+1).ToString());
		} else {
            img1.SetSprite("1");
        }
		checkEquiv ();
    }

	
	private void menosImg1()
	{
		// Steps down with wrap-around to 3; from the 0 placeholder this also gives 3.
		if (int.Parse(img1.CurrentSprite.name) > 1) {
			img1.SetSprite((int.Parse(img1.CurrentSprite.name)-1).ToString());
		} else {
			img1.SetSprite("3");
		}
		checkEquiv ();
	}

	
	private void masImg2()
	{
		// Same cycle on the number before the underscore, keeping the _mano suffix on the result.
		if (int.Parse(img2.CurrentSprite.name.Split('_')[0]) < 3) {
			img2.SetSprite((int.Parse(img2.CurrentSprite.name.Split('_')[0])+1).ToString() + "_mano");
		} else {
			img2.SetSprite("1_mano");
		}
		checkEquiv ();
	}

	
	private void menosImg2()
	{
		if (int.Parse(img2.CurrentSprite.name.Split('_')[0]) > 1) {
			img2.SetSprite((int.Parse(img2.CurrentSprite.name.Split('_')[0])-1).ToString() + "_mano");
		} else {
			img2.SetSprite("3_mano");
		}
		checkEquiv ();
	}

	
	private void masImg3()
	{
		// Same cycle as the hand image, keeping the _puntos suffix.
		if (int.Parse(img3.CurrentSprite.name.Split('_')[0]) < 3) {
			img3.SetSprite((int.Parse(img3.CurrentSprite.name.Split('_')[0])+1).ToString()+"_puntos");
		} else {
			img3.SetSprite("1_puntos");
		}
		checkEquiv ();
	}

	
	private void menosImg3()
	{
		if (int.Parse(img3.CurrentSprite.name.Split('_')[0]) > 1) {
			img3.SetSprite((int.Parse(img3.CurrentSprite.name.Split('_')[0])-1).ToString() + "_puntos");
		} else {
			img3.SetSprite("3_puntos");
		}
		checkEquiv ();
	}

	private IEnumerator callSplash()
	{
		// Waits 0.75 s after the last match before starting the success screen's coroutine.
		yield return new WaitForSeconds (0.75f);
		StartCoroutine (existo.GetComponent<ExitoScript> ().showExito ());
	}

	private void goBack()
	{
		Application.LoadLevel("JuegosSelectorScene");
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
