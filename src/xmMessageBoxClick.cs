/*
 * Passes a click on its control on to the handlers subscribed to clickFunction.
 */
using UnityEngine;


public class xmMessageBoxClick : MonoBehaviour {
	
	public event MessageItemLuckyBox1.ClickFunction clickFunction;
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent){
		clickFunction.Invoke();
	}
}
