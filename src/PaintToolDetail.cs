/*
 * Toolbox panel buttons that forward each choice to the ControllerPaintMenu on toolbox, which is
 * looked up on every click, so toolbox must carry that component. Colour buttons reset the eraser
 * button's sprite and pass a fixed RGB colour. Tip-size buttons leave just one of three selection
 * markers active and forward the size. The eraser and clear-all buttons set the eraser button's
 * sprite and call the menu's eraser and clear handlers.
 */
using UnityEngine;

public class PaintToolDetail : MonoBehaviour
{
  /// <summary>
  /// goma sets gomaBtn's sprite to 20; the colour buttons and borrarTodo set it to 22; the tip
  /// buttons leave it as it is.
  /// </summary>
  public GameObject toolbox;
  public GameObject gomaBtn;
  public GameObject finaSel;
  public GameObject mediaSel;
  public GameObject gordaSel;

  public void selectPencilColorGris () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      // Colour channels are 0 to 1 floats, so the 0 to 255 values are divided by 255; alpha
      // defaults to 1.
      Color color = new Color (217f/255f, 217f/255f, 217f/255f); // gris
      script.selectColor(color);        
  }

  public void selectPencilColorNegro () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (0f, 0f, 0f); // negro
      script.selectColor(color);        
  }
  
  public void selectPencilColorNaranja () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (243f/255f, 148f/255f, 0f); // naranja
      script.selectColor(color);        
  }
  
  public void selectPencilColorMarron () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (206f/255f, 85f/255f, 20f/255f); // marron
      script.selectColor(color);        
  }
  
  public void selectPencilColorRojo () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (1f, 0f, 0f); // rojo
      script.selectColor(color);        
  }
  
  public void selectPencilColorAmarillo () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (243f/255f, 200f/255f, 0f); // amarillo
      script.selectColor(color);        
  }
  
  public void selectPencilColorCeleste () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (117f/255f, 249f/255f, 233f/255f); // celeste
      script.selectColor(color);        
  }
  
  public void selectPencilColorVerde () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (18f/255f, 178f/255f, 58f/255f); // verde
      script.selectColor(color);        
  }
  
  public void selectPencilColorAzul () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (0f, 149f/255f, 220f/255f); // azul
      script.selectColor(color);        
  }
  
  public void selectPencilColorRosa () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (248f/255f, 1f/255f, 116f/255f); // rosa
      script.selectColor(color);        
  }
  
  public void selectPencilColorMorado () 
  {
      deselectAll();
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      Color color = new Color (173f/255f, 0f, 216f/255f); // morado
      script.selectColor(color);        
  }
  
  /// <summary>
  /// After any tip click, exactly one of finaSel, mediaSel and gordaSel is active.
  /// </summary>
  public void selectSmallTipPen () 
  {
      finaSel.SetActive(true);
      mediaSel.SetActive(false);
      gordaSel.SetActive(false);
      
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      script.selectSmallTipPen();        
  }
  
  public void selectMediumTipPen () 
  {
      finaSel.SetActive(false);
      mediaSel.SetActive(true);
      gordaSel.SetActive(false);
      
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      script.selectMediumTipPen();        
  }
  
  public void selectBigTipPen () 
  {
      finaSel.SetActive(false);
      mediaSel.SetActive(false);
      gordaSel.SetActive(true);
      
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      script.selectBigTipPen();        
  }
  
  /// <summary>
  /// Clearing the canvas also shows the eraser button as not chosen.
  /// </summary>
  public void borrarTodo () 
  {
      gomaBtn.GetComponent<tk2dSprite>().SetSprite(22);      
      
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      script.Click_Clear();        
  }
  
  /// <summary>
  /// The eraser is the only choice that sets gomaBtn to sprite 20.
  /// </summary>
  public void goma () 
  {
      deselectAll();
      gomaBtn.GetComponent<tk2dSprite>().SetSprite(20);      
      
      ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
      script.Click_SmallEraser();        
  }
  
  /// <summary>
  /// The only selection state it resets is the eraser button's sprite; the tip markers are left as
  /// they are.
  /// </summary>
  private void deselectAll ()
  {
    gomaBtn.GetComponent<tk2dSprite>().SetSprite(22);      
  }
}
