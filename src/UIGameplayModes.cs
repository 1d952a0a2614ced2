/*
 * Main-menu handler that stores the chosen play mode in three static flags, setting exactly one of
 * them per mode button before loading "Match Gameplay". Start clears all three flags and sets
 * timeScale to 1, and Escape or the quit button exits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIGameplayModes : MonoBehaviour {

	public static bool isSingleBoard;
	public static bool isThreeBoard;
	public static bool isMatchGameplay;

	void Start () {

		isSingleBoard = false;
		isThreeBoard = false;
		isMatchGameplay = false;
		// timeScale is global, so a value left by an earlier scene would otherwise carry into this
		// menu.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public void quitButtonMainMenu() {
		
		Application.Quit();
	}

	public void board1_Gameplay_Mode() {

		SoundManager.buttonAudioSource.Play ();
		isSingleBoard = true;
		isThreeBoard = false;
		isMatchGameplay = false;
		Application.LoadLevel ("Match Gameplay");
	}

	public void board2_Gameplay_Mode() {
		isSingleBoard = false;
		isThreeBoard = true;
		isMatchGameplay = false;
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel ("Match Gameplay");
	}

	public void match_Gameplay_Mode() {
		isSingleBoard = false;
		isThreeBoard = false;
		isMatchGameplay = true;
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel ("Match Gameplay");
	}

	public void exitButton() {
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel ("Turn_Choose");
	}
}
