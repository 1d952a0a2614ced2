using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Hooked to the quit button. Application.Quit is ignored in the editor.
	/// </summary>
	public void exitButton(){
		Application.Quit ();
	}
		
}
