using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the card viewers: the current card and its pages, the info box, the sounds and the success splash.
/// </summary>
public class ViewerController : MonoBehaviour
{
	protected Card card;
	protected List<Page> listPages = new List<Page>();
	protected Page currentPage;
	public GameObject controller;
	protected tk2dSpriteCollectionData spriteCollectionData;

	public GameObject counterPrefab;
	public GameObject infoBoxPrefab;
	public GameObject exitoPrefab;
	public AudioSource audioSourceSuccess;
	public AudioSource audioSourceFail;
	public AudioSource audioSourceBounce;

	protected int stars;
	private bool successSplashShowing;

	public bool SuccessSplashShowing
	{
		get { return this.successSplashShowing; }
		set { this.successSplashShowing = value; }
	}

	/// <summary>
	/// The card chosen in GameState and its atlas, cuadernos/NOTEBOOK/FOLDER/atlas.
	/// </summary>
	protected void initCard()
	{
		card = GameState.Instance.CurrenCard;
		spriteCollectionData = UtilitiesViewers.getAtlasFromPersistentPathFichas(GameState.Instance.CurrentNotebookCode + "/" + card.FolderName + "/atlas");
	}

	/// <summary>
	/// Reads FOLDER/FOLDER.plist: "pages", each with its "matrix" (groups by key, strokes by key, each stroke
	/// with its "start", "touch" and "end" cells as "x y") and its "statics" (by sprite name, Element's fields).
	/// The first page is the current one.
	/// </summary>
	protected void initPages()
	{
		PList plist = new PList(card.FolderLocation + "/" + card.FolderName + ".plist");
		foreach (Dictionary<object, object> datosPagina in (List<object>)plist["pages"])
		{
			Page page = new Page();
			foreach (KeyValuePair<object, object> grupo in (Dictionary<object, object>)datosPagina["matrix"])
			{
				MatrixGroupScript group = new MatrixGroupScript();
				foreach (KeyValuePair<object, object> trazo in (Dictionary<object, object>)grupo.Value)
				{
					Dictionary<object, object> celdas = (Dictionary<object, object>)trazo.Value;
					MatrixStrokeScript stroke = new MatrixStrokeScript();
					stroke.StartElements = readCells(celdas, "start");
					stroke.TouchElements = readCells(celdas, "touch");
					stroke.EndElements = readCells(celdas, "end");
					group.Strokes[(string)trazo.Key] = stroke;
				}
				page.Matrix.Groups[(string)grupo.Key] = group;
			}
			foreach (KeyValuePair<object, object> datosStatic in (Dictionary<object, object>)datosPagina["statics"])
			{
				Dictionary<object, object> datos = (Dictionary<object, object>)datosStatic.Value;
				ElementStatic eStatic = new ElementStatic();
				eStatic.PosInitialX = Convert.ToSingle(datos["PosInitialX"]);
				eStatic.PosInitialY = Convert.ToSingle(datos["PosInitialY"]);
				eStatic.PosInitialZ = Convert.ToInt32(datos["PosInitialZ"]);
				eStatic.LabelAlign = (string)datos["LabelAlign"];
				eStatic.LabelPosition = (string)datos["LabelPosition"];
				eStatic.DictLabel = (Dictionary<object, object>)datos["DictLabel"];
				eStatic.DictSound = (Dictionary<object, object>)datos["DictSound"];

				GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/Cards/StaticPrefab", typeof(GameObject)));
				prefab.name = (string)datosStatic.Key;
				prefab.GetComponent<tk2dSprite>().SetSprite(spriteCollectionData, (string)datosStatic.Key);
				FreeStaticPrefabScript staticScript = prefab.GetComponent<FreeStaticPrefabScript>();
				staticScript.Prefab = prefab;
				staticScript.Static = eStatic;
				staticScript.Card = card;
				ElementScript label = prefab.GetComponent<ElementScript>();
				label.Card = card;
				label.Prefab = prefab;
				label.showLabel(eStatic);
				page.ListStaticsPrefabs.Add(prefab);
			}
			listPages.Add(page);
		}
		currentPage = listPages[0];
	}

	private List<ElementMatrixCell> readCells(Dictionary<object, object> celdas, string type)
	{
		List<ElementMatrixCell> cells = new List<ElementMatrixCell>();
		foreach (string celda in (List<object>)celdas[type])
		{
			string[] xy = celda.Split(' ');
			ElementMatrixCell cell = new ElementMatrixCell();
			cell.PosX = float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture);
			cell.PosY = float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture);
			cell.Type = type;
			cells.Add(cell);
		}
		return cells;
	}

	protected virtual void showElements()
	{
	}

	protected virtual void showExitoSplash()
	{
	}

	/// <summary>
	/// A game over shows the success splash once: it is taken as the splash shows, and no other shows while
	/// one is showing.
	/// </summary>
	protected void Update()
	{
		if (GameState.Instance.IsGameOver && !SuccessSplashShowing)
		{
			GameState.Instance.setGameOver(false);
			SuccessSplashShowing = true;
			showExitoSplash();
		}
	}

	protected void showInfoBox()
	{
		infoBoxPrefab.SetActive(true);
	}

	protected void hideInfoBox()
	{
		infoBoxPrefab.SetActive(false);
	}

	protected IEnumerator showExitoSplashWithStarsAndDelay(int numStars, float delay)
	{
		yield return new WaitForSeconds(delay);
		ExitoScript exito = exitoPrefab.GetComponent<ExitoScript>();
		exito.starts = numStars;
		yield return StartCoroutine(exito.showExito());
	}

	/// <summary>
	/// Back to the notebook browser when no lesson is open (ActiveUserLesson -1), else to the worksheet viewer.
	/// </summary>
	protected IEnumerator goBackWithLoadingScene()
	{
		yield return 0;
		if (GameState.Instance.ActiveUserLesson == -1)
		{
			Application.LoadLevel("SelectorCuadernosControllerScript");
		}
		else
		{
			Application.LoadLevel("VisorFichasScene");
		}
	}
}
