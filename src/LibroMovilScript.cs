/*
 * Drives five independent image slots, each stepping through ten sprites with wrap-around. Each
 * slot has an up and a down handler that change its index and set a sprite named by the slot
 * number and a two-digit, 1-based index. Start sets no sprites, so a slot changes only after its
 * first tap.
 */
using UnityEngine;

public class LibroMovilScript : MonoBehaviour
{
	public GameObject img1;
	public GameObject img2;
	public GameObject img3;
	public GameObject img4;
	public GameObject img5;

	private int imageIndex1;
	private int imageIndex2;
	private int imageIndex3;
	private int imageIndex4;
	private int imageIndex5;
	/// <summary>
	/// Highest index, giving ten sprites per slot numbered 01 to 10.
	/// </summary>
	private int lastIndex = 9;
	// Use this for initialization
	void Start ()
    {
		imageIndex1 = 0;
		imageIndex2 = 0;
		imageIndex3 = 0;
		imageIndex4 = 0;
		imageIndex5 = 0;
	}

	/// <summary>
	/// Steps forward, wrapping from 9 to 0; index 9 shows 01_10 and the next tap shows 01_01.
	/// </summary>
	private void up1()
	{
		imageIndex1++;
		if (imageIndex1 > lastIndex) {
			imageIndex1 = 0;
		}
		img1.GetComponent<tk2dSprite> ().SetSprite ("01_" + string.Format ("{00:00}", imageIndex1+1));
	}

	/// <summary>
	/// Steps back, wrapping from 0 to 9, so one tap down from the start shows 01_10.
	/// </summary>
	private void down1()
	{
		imageIndex1--;
		if (imageIndex1 < 0) {
			imageIndex1 = lastIndex;
		}
		img1.GetComponent<tk2dSprite> ().SetSprite ("01_" + string.Format ("{00:00}", imageIndex1+1));
	}

	/// <summary>
	/// Same cycle as up1 and down1 for slot 2; the later pairs repeat it for slots 3 to 5.
	/// </summary>
	private void up2()
	{
		imageIndex2++;
		if (imageIndex2 > lastIndex) {
			imageIndex2 = 0;
		}
		img2.GetComponent<tk2dSprite> ().SetSprite ("02_" + string.Format ("{00:00}", imageIndex2+1));
	}
	
	private void down2()
	{
		imageIndex2--;
		if (imageIndex2 < 0) {
			imageIndex2 = lastIndex;
		}
		img2.GetComponent<tk2dSprite> ().SetSprite ("02_" + string.Format ("{00:00}", imageIndex2+1));
	}

	private void up3()
	{
		imageIndex3++;
		if (imageIndex3 > lastIndex) {
			imageIndex3 = 0;
		}
		img3.GetComponent<tk2dSprite> ().SetSprite ("03_" + string.Format ("{00:00}", imageIndex3+1));
	}
	
	private void down3()
	{
		imageIndex3--;
		if (imageIndex3 < 0) {
			imageIndex3 = lastIndex;
		}
		img3.GetComponent<tk2dSprite> ().SetSprite ("03_" + string.Format ("{00:00}", imageIndex3+1));
	}

	private void up4()
	{
		imageIndex4++;
		if (imageIndex4 > lastIndex) {
			imageIndex4 = 0;
		}
		img4.GetComponent<tk2dSprite> ().SetSprite ("04_" + string.Format ("{00:00}", imageIndex4+1));
	}
	
	private void down4()
	{
		imageIndex4--;
		if (imageIndex4 < 0) {
			imageIndex4 = lastIndex;
		}
		img4.GetComponent<tk2dSprite> ().SetSprite ("04_" + string.Format ("{00:00}", imageIndex4+1));
	}

	private void up5()
	{
		imageIndex5++;
		if (imageIndex5 > lastIndex) {
			imageIndex5 = 0;
		}
		img5.GetComponent<tk2dSprite> ().SetSprite ("05_" + string.Format ("{00:00}", imageIndex5+1));
	}
	
	private void down5()
	{
		imageIndex5--;
		if (imageIndex5 < 0) {
			imageIndex5 = lastIndex;
		}
		img5.GetComponent<tk2dSprite> ().SetSprite ("05_" + string.Format ("{00:00}", imageIndex5+1));
	}

}
