/*
 * Runs a prize pop-up. Start sets the Spanish title and descriptions when the app's default
 * language is "ES", keeping the meshes' existing text otherwise, and plays the show sound. onClick
 * plays the hide sound and starts closeScreen, which scales the sprCaja and backgroundLayer
 * children to zero, waits 0.25 seconds and destroys the pop-up.
 */
using UnityEngine;
using System.Collections;

public class NewPrizeSplashScript : MonoBehaviour
{
	private const string msgDescriptionEs = "Nueva prenda de ropa desbloqueada.";
	private const string msgDescription2Es = "¡Corre a probártela!";
	private const string msgTitleEs = "¡Nuevo premio!";

	public AudioSource audioSourceShow;
	public AudioSource audioSourceHide;
	
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtDescription;
	public tk2dTextMesh txtDescription2;
	
	// Use this for initialization
	void Start ()
    {
		if ( Utilities.GetAppDefaultLanguaje().Equals ( "ES" ) ) 
		{		
			txtDescription.text = msgDescriptionEs;
			txtDescription2.text = msgDescription2Es;
            txtTitle.text = msgTitleEs;
		} 

        // Play music
        playShowSound();

    }
	
	// Update is called once per frame
	void Update ()
    {
	}


    private void playShowSound()
    {
        audioSourceShow.Play();
    }

    private void playHideSound()
    {
        audioSourceHide.Play();
    }

    public void onClick()
    {
        // Play music
        playHideSound();

		StartCoroutine( closeScreen() );
    }

	public IEnumerator closeScreen()
	{
        // Do animation 
        GameObject sprite = this.gameObject.transform.Find("sprCaja").gameObject;
        // Zero scale hides both children at once; transform.Find needs the exact child names
        // sprCaja and backgroundLayer.
        sprite.transform.localScale = new Vector3(0, 0, 0);

        GameObject background = this.gameObject.transform.Find("backgroundLayer").gameObject;
        background.transform.localScale = new Vector3(0, 0, 0);

        float timeToWait = 0.25f;
        yield return new WaitForSeconds(timeToWait);

        // Hide and destroy
        Destroy(this.gameObject);

	}
	
}
