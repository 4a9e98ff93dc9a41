/*
 * Pop-up box with a title, a description and a narrated instruction. show pauses the game, scales
 * the Box child in, and plays the show sound followed by the narration. A click runs hide, which
 * scales the box out, unpauses and deactivates it. The outside and clicked flags link show, click
 * and hide.
 */
using UnityEngine;
using System.Collections;

public class InfoBoxScript : MonoBehaviour
{
    public tk2dTextMesh txtTitle;
    public tk2dTextMesh txtDescription;
    public tk2dTiledSprite sprLayerBackground;

    public AudioSource audioSourceInfoBox;
    public AudioSource audioInstruccionesFicha;
    
    public AudioClip audioShow;
    public AudioClip audioHide;

    private bool outside;
    private bool clicked;

    private float timeIn = 0.3f;
    private float timeOut = 0.2f;

    // Use this for initialization
    void Start()
    {
        // Starts with the Box collapsed so it only appears through show.
        gameObject.transform.FindChild("Box").localScale = new Vector3(0F, 0F, 1F);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setTitle(string text)
    {
        txtTitle.text = text.ToUpper();       
    }
    
    public IEnumerator setTitleNarration(string text)
    {
        Debug.Log("setTitleNarration: " + text );
        if(text.Equals(string.Empty) ) yield break;

        string audioPath = text.Replace(" ","%20");
        Debug.Log("audioPath : " + audioPath);

        WWW loadSound = new WWW(audioPath);
        
        audioInstruccionesFicha.clip = loadSound.audioClip;
        
        if(audioInstruccionesFicha.clip == null )yield break;

        // Started as a coroutine, it waits a frame at a time while the clip is unloaded.
        while (audioInstruccionesFicha.clip.loadState == AudioDataLoadState.Unloaded)
        {
            yield return null;
        }
    }

    public void setDescription(string text)
    {
        txtDescription.text = text;
    }

    #region SHOW & HIDE

    /// <summary>
    /// Only hides once show has finished (outside is true) and the Box is at scale exactly 1;
    /// otherwise it just yields once. The 0.8 s wait lets the 0.2 s scale-out and the hide sound
    /// run before the game is unpaused and the object deactivated.
    /// </summary>
    public IEnumerator hide()
    {
        GameObject go = gameObject.transform.Find("Box").gameObject;
        if (this.outside)
        {
            if (go.transform.localScale.x == 1F)
            {
                iTween.ScaleTo(go, iTween.Hash("x",0f, "y",0f, "z",0f, "easetype", iTween.EaseType.easeInSine, "time", this.timeOut)); 
                sprLayerBackground.gameObject.SetActive(true);

                
                playInfoHide();
                yield return new WaitForSeconds(0.8f);
                this.outside = false;
                GameState.Instance.setGamePaused( false );
                this.gameObject.SetActive(false);
            }
        }
        yield return 0;

    }

    /// <summary>
    /// outside and clicked are set only after 0.5 s. A click in that time runs hide while outside
    /// is still false, so nothing hides, but clicked is reset here afterwards so a later click
    /// works.
    /// </summary>
    public IEnumerator show()
    {
        GameState.Instance.setGamePaused( true );
        this.gameObject.SetActive(true);
        GameObject go = gameObject.transform.Find("Box").gameObject;
        
        iTween.ScaleTo(go, iTween.Hash("x",1f, "y",1f, "z",1f, "easetype", iTween.EaseType.easeInSine, "time", this.timeIn)); 
        
        StartCoroutine(playInfoShow());



        yield return new WaitForSeconds(.5f);
        this.outside = true;
        this.clicked = false;
    }

    public void showInfoBox()
    {
        Debug.Log("showInfoBox");
        StartCoroutine(show());
    }
    
    /// <summary>
    /// The narration starts 0.5 s after the show sound, on its own audio source.
    /// </summary>
    private IEnumerator playInfoShow()
    {
        Debug.Log("playInfoShow");
        
        audioSourceInfoBox.clip = audioShow;
        audioSourceInfoBox.Play();
        
        yield return new WaitForSeconds(0.5f);
        
        audioInstruccionesFicha.Play();
    }

    private void playInfoHide()
    {        
        audioSourceInfoBox.clip = audioHide;
        audioSourceInfoBox.Play();
    }

    public void click(tk2dUIItem item)
    {
        // One click hides the box; more clicks count again once it is shown again.
        if (this.clicked) return;
        this.clicked = true;

        StartCoroutine(hide());
    }
    #endregion
}
