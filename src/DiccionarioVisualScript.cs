/*
 * Builds a tappable grid of letter tiles from a fixed letter list and, for the selected letter, a
 * grid of picture tiles whose count comes from the dictionary plist; tapping a picture shows it
 * large with its caption and plays its sound. Start loads both plists, lays out the letter tiles
 * and selects the first letter through goLetra. letraPrefab tiles call desselectAll and then
 * goLetra when chosen, and ImageLetraScript tiles start showImage as a coroutine, which reads the
 * caption from the first plist and the audio file name from the second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DiccionarioVisualScript : MonoBehaviour
{
	public GameObject prefabLetra;
	public GameObject letraGrande;
	public List<GameObject> prefabLetraList;
	public GameObject prefabImagen;
	public GameObject mostrarLetra;
	public AudioSource letraAudio;

	public tk2dSprite mostrarLetraImagen;
	public tk2dTextMesh mostrarLetraTexto;

    /// <summary>
    /// Holds the picture count for each letter, keyed by the upper-case letter, and the caption for
    /// each picture, keyed by picture name.
    /// </summary>
    private PList hsPlist;
    /// <summary>
    /// Maps each picture name to the base name of its .ogg file under the diccionarioAudio folder.
    /// </summary>
    private PList hsPlist2;
	// Use this for initialization
	void Start ()
    {
        string plistPath = Application.streamingAssetsPath + "/diccionario.plist";
        hsPlist = new PList(plistPath);
        string audioPlistPath = Application.streamingAssetsPath + "/diccionariAudio.plist";
        hsPlist2 = new PList(audioPlistPath);
        mostrarLetra.SetActive(false);
        prefabLetraList = new List<GameObject>();
        string[] letras = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "n2", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };

        // Four tiles per row: x grows by 74 per tile, and after every fourth tile x resets and y
        // drops by 61, so tile i=5 lands at (92+74, 432-61) = (166, 371).
        int xInc = 74;
        int yInc = 61;
        float xIni = 92;
        float yIni = 432;
        float xAux = 0;
        float yAux = 0;

        for (int i = 0; i < letras.Length; i++)
        {
            GameObject placeHolder = (GameObject)Instantiate(prefabLetra);
            placeHolder.transform.localPosition = new Vector3(xAux + xIni, yAux + yIni, 0);
            placeHolder.SetActive(true);
            placeHolder.GetComponent<letraPrefab>().parent = this;
            placeHolder.GetComponent<letraPrefab>().letra = letras[i];
            placeHolder.GetComponent<letraPrefab>().updateLetra();
			// Only the first letter starts highlighted, and its pictures are built at once so they
			// show on load.
			if (i == 0)
			{
				placeHolder.GetComponent<letraPrefab>().fondoletra.SetActive(true);
				this.goLetra(letras [i]);
			}
			else
			{
				placeHolder.GetComponent<letraPrefab>().fondoletra.SetActive(false);
			}
            xAux += xInc;
            if ((i+1) % 4 == 0)
            {
                yAux -= yInc;
                xAux = 0;
            }
            prefabLetraList.Add(placeHolder);
        }
	}

	public void desselectAll()
	{
		foreach (GameObject g in prefabLetraList)
		{
			g.GetComponent<letraPrefab> ().fondoletra.SetActive (false);
		}
	}

	public void goLetra(string letra)
	{
		// Clears the previous letter's picture tiles, found by their clone name, before the new
		// ones are made.
		while(GameObject.Find("imagenesLetra(Clone)"))
		{
			DestroyImmediate(GameObject.Find("imagenesLetra(Clone)"));
		}

		int index = letraGrande.GetComponent<tk2dSprite>().GetSpriteIdByName(letra.ToUpper() + "_big");
		letraGrande.GetComponent<tk2dSprite>().SetSprite(index);

		// Three tiles per row, 198 apart, with rows 179 apart; a letter with a count of 7 fills
		// rows of 3, 3 and 1.
		int xInc = 198;
		int yInc = 179;
		float xIni = 490;
		float yIni = 461;
		float xAux = 0;
		float yAux = 0;

        for (int i = 0; i < (int)hsPlist[letra.ToUpper()]; i++)
		{
			GameObject placeHolder = (GameObject)Instantiate(prefabImagen);
			placeHolder.transform.localPosition = new Vector3(xAux + xIni, yAux + yIni, 0);
			placeHolder.GetComponent<ImageLetraScript>().parent = this;
            // The name is the letter as passed plus a two-digit 1-based number, e.g. letter b with
            // i=0 gives b_01; the same name keys the sprite, the caption and the audio entry.
            placeHolder.GetComponent<ImageLetraScript>().imageName = String.Format(letra + "_{00:00}", (i+1));
			placeHolder.SetActive(true);

            int index2 = placeHolder.GetComponent<tk2dSprite>().GetSpriteIdByName(String.Format(letra + "_{00:00}", (i + 1)));
            placeHolder.GetComponent<tk2dSprite>().SetSprite(index2);

			xAux += xInc;
			if ((i+1) % 3 == 0)
			{
				yAux -= yInc;
				xAux = 0;
			}
		}
	}

	private void closeImage()
	{
		mostrarLetra.SetActive (false);
	}

	public IEnumerator showImage(string imageName)
	{
		mostrarLetra.SetActive (true);
        int index2 = mostrarLetraImagen.GetComponent<tk2dSprite>().GetSpriteIdByName(imageName);
        mostrarLetraImagen.GetComponent<tk2dSprite>().SetSprite(index2);

        mostrarLetraTexto.text = (string)hsPlist[imageName];
        Debug.Log((string)hsPlist2[imageName] + ".ogg");
        // Spaces in the path are escaped for the file URL; the clip is taken from the request
        // straight away and finishes loading in the background.
        WWW download = new WWW(("file://" + Application.streamingAssetsPath + "/diccionarioAudio/" + (string)hsPlist2[imageName] + ".ogg").Replace(" ", "%20"));

        letraAudio.clip = download.audioClip;
        // Waits a frame at a time until the clip has loaded or failed; a failed clip still reaches
        // Play.
        while (letraAudio.clip.loadState != AudioDataLoadState.Loaded && letraAudio.clip.loadState != AudioDataLoadState.Failed)
        { yield return null; }
        // The request is disposed only after playback has started.
        letraAudio.Play();
        download.Dispose();
	}
}
