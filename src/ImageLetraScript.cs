using UnityEngine;

/// <summary>
/// One picture tile; touching it opens the word card through the owning dictionary.
/// </summary>
public class ImageLetraScript : MonoBehaviour {
	public DiccionarioVisualScript parent;
	public string imageName;
	private void openImage()
	{
		StartCoroutine (parent.showImage (imageName));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
