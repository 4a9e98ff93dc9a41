/*
 * Menu entry that downloads the image at Path into its own thumbnail sprite, scaled to fit a
 * 130-unit box. On a button press it instantiates the Sticker prefab, hands it Path, and waits for
 * its updateImage. Start subscribes to the tk2dButton event, so a tk2dButton must sit on the same
 * object.
 */
using UnityEngine;
using System.Collections;

public class Sticker_MenuItem : MonoBehaviour {
    public tk2dSprite ItemSprite;
    public string Path;
	public Transform Sticker;
	public ControllerPaintMenu CPMenu;
	
	tk2dButton button;

	// Use this for initialization
	void Start () {
		button = GetComponent<tk2dButton>();
		button.ButtonPressedEvent += ButtonPressed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A taller sprite shrinks only if its height exceeds the container; a wider or square sprite
	/// is fitted to the width minus a 10-unit margin, so it can also grow. For example, a 240x100
	/// sprite in a 130 box gives 240/120 = 2, so it returns 0.5, while a 100x80 sprite returns 1.2.
	/// </summary>
	float obtenerFactorEscalado(tk2dSprite sprite, Vector2 ContainerSize)
    {
        float FactorEscalado = 1f;
        float extra = 10;
        if (sprite.GetBounds().size.y > sprite.GetBounds().size.x)
        {
            if (sprite.GetBounds().size.y > ContainerSize.y)
            {
                FactorEscalado = sprite.GetBounds().size.y / (ContainerSize.y - extra);
            }
        }
        else
        {
            FactorEscalado = sprite.GetBounds().size.x / (ContainerSize.x - extra);
        }

        FactorEscalado = 1 / FactorEscalado;

        return FactorEscalado;
    }
	
	public IEnumerator createStickerItem(string path)
	{
		Debug.Log("create stickermenuitem :" + path);
		Path = path;
		
		WWW componentFile = new WWW(path);
		// The coroutine resumes only when the download finishes or fails.
		yield return componentFile;
		
		if (componentFile.error != null)
		{
			Debug.Log("URL ERROR*********" + componentFile.error);
		} else {		
			Texture2D newComponentTexture = componentFile.texture;
			newComponentTexture.filterMode = FilterMode.Point;
			if (newComponentTexture == null) {
				Debug.Log("Imagen del componente de avatar vacia");
			} 
			tk2dSpriteCollectionSize sz2 = tk2dSpriteCollectionSize.ForTk2dCamera();
			// The pivot is set at the texture centre, so the sprite is centred on its transform.
			tk2dSpriteCollectionData spriteData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(newComponentTexture, sz2, 
					new Rect(0, 0, newComponentTexture.width, newComponentTexture.height), new Vector2(newComponentTexture.width * 0.5f, newComponentTexture.height * 0.5f));
				
			spriteData.premultipliedAlpha = true;
			spriteData.material = new Material(Shader.Find("tk2d/PremulVertexColor"));
			
			ItemSprite.SetSprite(spriteData, 0);
			float scale = obtenerFactorEscalado(ItemSprite, new Vector2(130, 130));
			ItemSprite.scale = new Vector3(scale, scale, 1);
		}		
		// Runs on both the error and success paths, releasing the download and unloading
		// unreferenced assets.
		componentFile.Dispose();
		componentFile = null;
		Resources.UnloadUnusedAssets();
	}
	
	private void ButtonPressed(tk2dButton source) {
		StartCoroutine(CreateNewSticker());
    }
	
	private IEnumerator CreateNewSticker() {
		// Spawns the prefab at world position (512, 400, 8) with no rotation; the prefab must
		// carry a Sticker component.
		Transform sticker_transform = (Transform)Instantiate(Sticker, new Vector3(512, 400, 8), Quaternion.identity);
		Sticker stickerObject = sticker_transform.GetComponent<Sticker>();
		stickerObject.imagePath = Path;
		// Waits until the new sticker has finished loading its own image.
		yield return StartCoroutine(stickerObject.updateImage());
	}
}
