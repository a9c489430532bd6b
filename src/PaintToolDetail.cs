/*
 * Passes button presses on to the ControllerPaintMenu on the assigned toolbox object. The three
 * colour methods send this object's sprite colour, and the tip and snapshot methods forward with
 * no arguments. The component is looked up again on every call and never cached, so toolbox can be
 * swapped at runtime.
 */
using UnityEngine;

public class PaintToolDetail : MonoBehaviour {
	
	public GameObject toolbox;
	
	public tk2dSprite sprite;
	
	public void selectColor(){
		
		// toolbox must carry a ControllerPaintMenu; if GetComponent finds none, script is null and
		// the next line throws.
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		// sprite must be assigned, since its colour is what gets selected.
		script.selectColor(sprite.color);
	}
	
	public void selectWaxColor(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectWaxColor(sprite.color);
	}
	
	public void selectPencilColor(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectPencilColor(sprite.color);
	}
	
	public void selectSmallTip(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectSmallTip();
	}
	
	public void selectBigTip(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectBigTip();
	}
	
	public void selectSmallTipWax(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectSmallTipWax();
	}
	
	public void selectBigTipWax(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectBigTipWax();
	}
	
	public void selectSmallTipPen(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectSmallTipPen();
	}
	
	public void selectBigTipPen(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.selectBigTipPen();
	}
	
	public void takeSnapShot(){
		
		ControllerPaintMenu script = toolbox.GetComponent<ControllerPaintMenu>();
		script.takeSnapShot();
	}
}
