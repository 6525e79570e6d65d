using UnityEngine;

/// <summary>
/// In-level prompt with a title, a message and two buttons; each button's xmMessageItemClick
/// forwards its click to the handler given to the last Init.
/// </summary>
public class MessageItem : MonoBehaviour {

	public delegate void ClickFunction();

	public static MessageItem instance;

	public dfPanel panel;
	public dfLabel titleLabel;
	public dfLabel messageLabel;
	public dfButton leftButton;
	public dfButton rightButton;

	private ClickFunction leftHandler;
	private ClickFunction rightHandler;

	void Awake(){
		if(instance == null) {
			instance = this;
		}
		panel.IsVisible = false;
	}

	public void Init(string title, string message, string leftButtonText, string rightButtonText, ClickFunction leftClick, ClickFunction rightClick){
		titleLabel.Text = title;
		messageLabel.Text = message;
		leftButton.Text = leftButtonText;
		rightButton.Text = rightButtonText;
		// An event can only be unsubscribed from outside its class, so the previous handlers are
		// kept to be removed before the new ones are added.
		xmMessageItemClick left = leftButton.GetComponent<xmMessageItemClick>();
		xmMessageItemClick right = rightButton.GetComponent<xmMessageItemClick>();
		left.clickFunction -= leftHandler;
		right.clickFunction -= rightHandler;
		leftHandler = leftClick;
		rightHandler = rightClick;
		left.clickFunction += leftHandler;
		right.clickFunction += rightHandler;
		panel.IsVisible = true;
	}

	public void Close(){
		panel.IsVisible = false;
	}
}
