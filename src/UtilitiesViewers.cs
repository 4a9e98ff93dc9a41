using System.IO;
using UnityEngine;

/// <summary>
/// Helpers of the card viewers.
/// </summary>
public class UtilitiesViewers
{
	/// <summary>
	/// The atlas at StreamingAssets/cuadernos/NAME.png with its sprite list NAME.bytes; null when either is
	/// missing.
	/// </summary>
	public static tk2dSpriteCollectionData getAtlasFromPersistentPathFichas(string name)
	{
		string ruta = Application.streamingAssetsPath + "/cuadernos/" + name;
		if (!File.Exists(ruta + ".png") || !File.Exists(ruta + ".bytes"))
		{
			Debug.Log("Texture File or Data file for atlas " + ruta + " not found.");
			return null;
		}
		Texture2D texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		texture.LoadImage(File.ReadAllBytes(ruta + ".png"));
		return tk2dSpriteCollectionData.CreateFromTexturePacker(tk2dSpriteCollectionSize.PixelsPerMeter(1.0f), File.ReadAllText(ruta + ".bytes"), texture);
	}
}
