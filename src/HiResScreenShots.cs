/*
 * Hides the menus and buttons and raises the takeHiResShot flag. On the next LateUpdate, a
 * coroutine writes the assigned texture, not a screen capture, as a PNG to the persistent data
 * path. ScreenshotSaved then shows the menus and buttons again.
 */
using UnityEngine;
using System.Collections;

public class HiResScreenShots : MonoBehaviour
{
	public GameObject go_Menu;
	public GameObject go_RotuMenu;
	public GameObject go_PencilMenu;
	public GameObject go_WaxMenu;
	public GameObject go_StickerMenu;
	public GameObject go_BgMenu;
	public GameObject go_EraserMenu;
	public GameObject go_ActiveTool;
	public GameObject backButton;
	public GameObject cameraButton;
	public Texture2D texture;
	private bool saved,saved2;
	private bool takeHiResShot;
	
	IEnumerator SaveAssetImage()
	{
		// EncodeToPNG needs a readable texture; the fixed file name means each save overwrites the
		// previous file.
		byte[] bytes = texture.EncodeToPNG();
		string path = Application.persistentDataPath + "/MyImage.png";
		System.IO.File.WriteAllBytes(path, bytes);
		// ScreenshotSaved runs only after the synchronous write and the end of the current frame.
		yield return new WaitForEndOfFrame();
		ScreenshotSaved();
	}

	void LateUpdate()
	{
		if (takeHiResShot) {
			// The flag is cleared before the coroutine starts, so one request starts one save.
			takeHiResShot = false;
			StartCoroutine(SaveAssetImage());
		}
	}
	
	void ScreenshotSaved() 
	{
		Debug.Log("screenshot finished saving");
		saved = true;
		backButton.SetActive(true);
		cameraButton.SetActive(true);
		go_Menu.SetActive(true);
		go_RotuMenu.SetActive(true);
		go_PencilMenu.SetActive(true);
		go_WaxMenu.SetActive(true);
		go_StickerMenu.SetActive(true);
		go_BgMenu.SetActive(true);
		go_EraserMenu.SetActive(true);
	}
	
	void ImageSaved() 
	{
		Debug.Log(texture.name + " finished saving");
		saved2 = true;
	}
	
	/// <summary>
	/// Hides the UI and sets the flag; LateUpdate then saves the texture and ScreenshotSaved shows
	/// the menus again.
	/// </summary>
	public void TakeHiResShot() 
	{
		takeHiResShot = true;
		backButton.SetActive(false);
		go_Menu.SetActive(false);
		go_RotuMenu.SetActive(false);
		go_PencilMenu.SetActive(false);
		go_WaxMenu.SetActive(false);
		go_StickerMenu.SetActive(false);
		go_BgMenu.SetActive(false);
		go_EraserMenu.SetActive(false);
		cameraButton.SetActive(false);
	}
	
	/// <summary>
	/// Hides the same objects as TakeHiResShot, but hides the camera button half a second later and
	/// does not raise the save flag.
	/// </summary>
	IEnumerator hazlo()
	{
		backButton.SetActive(false);
		go_Menu.SetActive(false);
		go_RotuMenu.SetActive(false);
		go_PencilMenu.SetActive(false);
		go_WaxMenu.SetActive(false);
		go_StickerMenu.SetActive(false);
		go_BgMenu.SetActive(false);
		go_EraserMenu.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		cameraButton.SetActive(false);
		yield return new WaitForEndOfFrame();
	}
}
