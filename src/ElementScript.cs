/*
 * Places and fills a text label relative to its element's prefab. Once Prefab is set, showLabel
 * reads the element's alignment and vertical position words. It picks a text anchor and a local
 * position from the prefab's BoxCollider size and sprite, then sets the text for the active user
 * language.
 */
using UnityEngine;


public class ElementScript : MonoBehaviour
{
    /// <summary>
    /// Words are compared after ToUpper on the element's values, so these constants must stay upper
    /// case. Centre alignment and centre position share the same word.
    /// </summary>
    private const string kLabelAlignCenter   = "CENTRO";
    private const string kLabelAlignRight    = "DERECHA";
    private const string kLabelAlignLeft     = "IZQUIERDA";
    private const string kLabelPositionNONE  = "NINGUNO";
    private const string kLabelPositionCenter= "CENTRO";
    private const string kLabelPositionUp    = "CABECERA";
    private const string kLabelPositionDown  = "PIE";
    
    private Card card;
    private GameObject prefab;
    private GameObject mainController;

    public tk2dTextMesh txtLabel;
    
    
    /// <summary>
    /// Needs prefab to be set and to carry a tk2dSprite and a BoxCollider, and a null LabelAlign or
    /// LabelPosition throws at ToUpper. A word that matches none of the cases leaves the anchor and
    /// local position as they were, but the text is still set.
    /// </summary>
    public void showLabel(Element element)
    {
        tk2dSprite sprPrefab = prefab.GetComponent<tk2dSprite>();
        txtLabel.SortingOrder = 9;
        
        string strLabelAlign    = element.LabelAlign;
        string strLabelPosition = element.LabelPosition;

        //CENTRO - DERECHA - IZQUIERDA
        //NINGUNO - CABECERA - PIE
        if ( strLabelPosition.ToUpper().Equals(kLabelPositionCenter) || strLabelPosition.ToUpper().Equals(kLabelPositionNONE)  )
        {
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignCenter) )
            {
                txtLabel.anchor = TextAnchor.MiddleCenter;
                txtLabel.transform.localPosition = new Vector3( 0 , 0 , txtLabel.transform.localPosition.z );
            }
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignLeft) )
            {
                txtLabel.anchor = TextAnchor.MiddleLeft;
                txtLabel.transform.localPosition = new Vector3( prefab.GetComponent<BoxCollider>().size.x*-0.5f , 0 , txtLabel.transform.localPosition.z );
            }
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignRight) )
            {
                txtLabel.anchor = TextAnchor.MiddleRight;
                txtLabel.transform.localPosition = new Vector3( prefab.GetComponent<BoxCollider>().size.x*0.5f , 0 , txtLabel.transform.localPosition.z );
            }
        }
        
        // Header sets y to the prefab sprite's y plus half the collider height, so sprite y 10 and
        // height 80 give 50. For left and right, the half-width is added to the label's current x,
        // so the result depends on where the label already was.
        if ( strLabelPosition.ToUpper().Equals(kLabelPositionUp) )
        {
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignCenter) )
            {
                txtLabel.anchor = TextAnchor.MiddleCenter;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x, sprPrefab.transform.localPosition.y+(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }
            
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignLeft) )
            {
                txtLabel.anchor = TextAnchor.MiddleLeft;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x + (prefab.GetComponent<BoxCollider>().size.x*-0.5f), sprPrefab.transform.localPosition.y+(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }
            
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignRight) )
            {
                txtLabel.anchor = TextAnchor.MiddleRight;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x + (prefab.GetComponent<BoxCollider>().size.x*0.5f), sprPrefab.transform.localPosition.y+(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }
        }
        
        // Footer mirrors the header case by subtracting half the collider height: sprite y 10 and
        // height 80 give -30.
        if ( strLabelPosition.ToUpper().Equals(kLabelPositionDown) )
        {
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignCenter) )
            {
                txtLabel.anchor = TextAnchor.MiddleCenter;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x, sprPrefab.transform.localPosition.y-(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }

            if ( strLabelAlign.ToUpper().Equals(kLabelAlignLeft) )
            {
                txtLabel.anchor = TextAnchor.MiddleLeft;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x + (prefab.GetComponent<BoxCollider>().size.x*-0.5f), sprPrefab.transform.localPosition.y-(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }
            
            if ( strLabelAlign.ToUpper().Equals(kLabelAlignRight) )
            {
                txtLabel.anchor = TextAnchor.MiddleRight;
                txtLabel.transform.localPosition = new Vector3( txtLabel.transform.localPosition.x + (prefab.GetComponent<BoxCollider>().size.x*0.5f), sprPrefab.transform.localPosition.y-(prefab.GetComponent<BoxCollider>().size.y*0.5f), txtLabel.transform.localPosition.z );
            }
        }
        // The text is set last, from the element's label for the current user language in
        // GameState.
        txtLabel.text = element.getLabelForLanguage( GameState.Instance.ActiveUserLanguaje );

    }
    
    #region GET SET
    
    public Card Card
    {
        set { card = value; }
        get { return card; }
    }
    
    public GameObject Prefab
    {
        set { prefab = value; }
        get { return prefab; }
    }
    
    public GameObject MainController
    {
        set { mainController = value; }
        get { return mainController; }
    }
    
    #endregion
    
}
