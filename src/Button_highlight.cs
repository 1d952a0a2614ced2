using UnityEngine;
using UnityEngine.UI;
public class Button_highlight : MonoBehaviour {

	public Button bet_button; //refers to bet button;
	public Color color_unSelected; //unselected alpha
	public Color color_selected; //selected alpha
	bool isButtonPressed;

	// Use this for initialization
	void Start () {
	}

	public void SetButtonPlaced(){
		if(isButtonPressed) isButtonPressed = false;
		else isButtonPressed = true;
		bet_button.image.color = isButtonPressed ? color_selected : color_unSelected;
	}
}
