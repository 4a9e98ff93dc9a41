using UnityEngine;

/// <summary>
/// Script que revisa el directorio del pdf o el video y los abre con el lector predetraminado en el dispositivo.
/// </summary>
public class ResourcesGoScript : MonoBehaviour {

	public string url;
	
	/// <summary>
	/// Toma la url y la abre con el lector predeterminado.
	/// </summary>
	void goTo(){
		Debug.Log(url.Replace(" ", "%20"));
		// Only spaces are escaped; any other character in the URL is passed to the default reader
		// unchanged.
		Application.OpenURL(url.Replace(" ", "%20"));
	}
}
