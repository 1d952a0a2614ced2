/*
 * Keeps each player's chosen strike side in static strings that other scripts can read, and
 * switches between a strike-selection panel and the main UI canvas. Each side button sets its
 * player's string to "left" or "right" and shows the choice with a translucent yellow image on
 * that side, making the other side fully transparent. When the static isPlayerNamesLoaded flag is
 * true, the next Update copies the static name strings into the Text labels and clears the flag,
 * so the copy runs once each time the flag is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class StrikeSelectionPanelScript : MonoBehaviour {

	public Text player1_Name ;
	public Text player2_Name ;

	/// <summary>
	/// Static, so these values are read without a reference to the panel; Start sets both to
	/// "default" until a side button is pressed.
	/// </summary>
	public static string player1_StrikeDirection;
	public static string player2_StrikeDirection;

	public static string player1_Name_String;
	public static string player2_Name_String;
	
	public GameObject strikeSelectionPanel;
	public GameObject uiCanvas;
	public static bool isPlayerNamesLoaded;

	public Image player1_LeftColor;
	public Image player2_LeftColor;

	public Image player1_RightColor;
	public Image player2_RightColor;

	void Start () {

		StandardTouchScript.strikeButtonDirection = 1 ;
		StandardTouchScript.playerDirection = 1;

		player1_StrikeDirection = "default";
		player2_StrikeDirection = "default";

		// At start both players show the right-side highlight even though their strings still read
		// "default".
		player1_LeftColor.color = new Color (0,0, 0, 0);
		player1_RightColor.color = new Color (1,1,0, 0.3f); 

		player2_LeftColor.color = new Color (0,1, 0, 0);
		player2_RightColor.color = new Color (1,1,0, 0.3f);

		isPlayerNamesLoaded = false;

		// The panel starts hidden and the canvas shown; selectStrikeHandButton and doneButton swap
		// exactly these two objects.
		strikeSelectionPanel.SetActive(false);
		uiCanvas.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {

		if (isPlayerNamesLoaded) {
			player1_Name.text = player1_Name_String;
			player2_Name.text = player2_Name_String;
			isPlayerNamesLoaded = false ;
		}
	}
	public void player1_LeftButton() {
		player1_StrikeDirection = "left";
		player1_LeftColor.color = new Color (1,1,0, 0.3f);
		player1_RightColor.color = new Color (0,0,0, 0);
	}

	public void player1_RightButton() {
		player1_StrikeDirection = "right" ;
		player1_LeftColor.color = new Color (0,0, 0, 0);
		player1_RightColor.color = new Color (1,1,0, 0.3f);
	}

	public void player2_LeftButton() {
		player2_StrikeDirection = "left" ;
		player2_LeftColor.color = new Color (1,1,0, 0.3f); 
		player2_RightColor.color = new Color (0,0,0, 0);
	}

	public void player2_RightButton() {
		player2_StrikeDirection = "right" ;
		player2_LeftColor.color = new Color (0,0, 0, 0);
		player2_RightColor.color = new Color (1,1,0, 0.3f);
	}

	public void doneButton() {
		strikeSelectionPanel.SetActive(false);
		uiCanvas.SetActive (true);
	}

	public void selectStrikeHandButton() {
		strikeSelectionPanel.SetActive(true);
		uiCanvas.SetActive (false);
	}
}
