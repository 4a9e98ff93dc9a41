using UnityEngine;

public class initPaint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Builds a 128x128 texture on a new object with a MeshRenderer and fills every pixel red.
		Texture2D texture = new Texture2D(128,128);
		GameObject obj = new GameObject();
		
		obj.AddComponent<MeshRenderer>().material.mainTexture = texture;
		
		for (int y = 0; y < texture.height; y++) {
			for (int x = 0; x < texture.width; x++) {
				Color color = Color.red;
				
				texture.SetPixel(x,y,color);
			}
		}
		// SetPixel changes stay off the GPU until Apply is called.
		texture.Apply();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
