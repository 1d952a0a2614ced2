using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turn_Choose scene: takes the two players' names for the strike-hand panel and leads on to the
/// gameplay modes menu.
/// </summary>
public class PlayerNamesScript : MonoBehaviour {

	public InputField player1_NameInput;
	public InputField player2_NameInput;

	public void confirmNamesButton() {
		SoundManager.buttonAudioSource.Play ();
		StrikeSelectionPanelScript.player1_Name_String = player1_NameInput.text;
		StrikeSelectionPanelScript.player2_Name_String = player2_NameInput.text;
		StrikeSelectionPanelScript.isPlayerNamesLoaded = true;
	}

	public void playButton() {
		SoundManager.buttonAudioSource.Play ();
		Application.LoadLevel ("Gameplay Modes");
	}
}
