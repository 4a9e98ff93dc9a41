using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads the notebooks of StreamingAssets/cuadernos/: each folder ID holds ID.plist with its version, its
/// title per language and its cards, each card a dictionary keyed by Card's property names.
/// </summary>
public class NotebooksController
{
	public static List<Notebook> notebookList;

	public static void readNotebooks()
	{
		notebookList = new List<Notebook>();
		string carpeta = Application.streamingAssetsPath + "/cuadernos";
		if (!Directory.Exists(carpeta))
		{
			return;
		}
		List<string> ids = new List<string>();
		foreach (string dir in Directory.GetDirectories(carpeta))
		{
			ids.Add(Path.GetFileName(dir));
		}
		ids.Sort(StringComparer.Ordinal);
		foreach (string id in ids)
		{
			if (!File.Exists(Utilities.getWorkbokPlistPath(id)))
			{
				continue;
			}
			PList plist = new PList(Utilities.getWorkbokPlistPath(id));
			Notebook notebook = new Notebook();
			notebook.NotebookID = id;
			notebook.Title = (Dictionary<object, object>)plist["title"];
			notebookList.Add(notebook);
		}
	}

	/// <summary>
	/// Null when no notebook has that ID.
	/// </summary>
	public static Notebook getNotebookByID(string notebookID)
	{
		if (notebookList == null)
		{
			readNotebooks();
		}
		return notebookList.Find(n => n.NotebookID.Equals(notebookID));
	}

	/// <summary>
	/// The notebook's cards, in the plist's order, each with its folder under the notebook.
	/// </summary>
	public static List<Card> notebooksInWorkbooks(Notebook notebook)
	{
		List<Card> cards = new List<Card>();
		PList plist = new PList(Utilities.getWorkbokPlistPath(notebook.NotebookID));
		foreach (object entrada in (List<object>)plist["cards"])
		{
			Card card = new Card();
			foreach (KeyValuePair<object, object> campo in (Dictionary<object, object>)entrada)
			{
				PropertyInfo propiedad = typeof(Card).GetProperty((string)campo.Key);
				object valor = campo.Value;
				if (propiedad.PropertyType == typeof(float) || propiedad.PropertyType == typeof(int))
				{
					valor = Convert.ChangeType(valor, propiedad.PropertyType);
				}
				propiedad.SetValue(card, valor);
			}
			card.FolderLocation = Application.streamingAssetsPath + "/cuadernos/" + notebook.NotebookID + "/" + card.FolderName;
			cards.Add(card);
		}
		return cards;
	}
}
