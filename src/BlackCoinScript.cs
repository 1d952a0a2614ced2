/*
 * Handles one black coin's physics events, keyed on the other object's tag ("coins", "boardhole",
 * "hole", "border"), and reports them through static fields on StandardTouchScript. While the
 * coin's name is in coinPlacementName, touching another coin sets the shared
 * isCoinTouching_OtherCoins_BoardCircle flag and fades its alpha to 0.8; separating clears the
 * flag and restores full alpha. Falling into a "hole" plays a sound, scores the coin for player 2
 * and moves it onto a stack beside the board. Collisions with coins or the border play a sound
 * whose volume follows the coin's speed.
 */
using UnityEngine;

public class BlackCoinScript : MonoBehaviour {

	public AudioSource coinAudioSource;
	public AudioClip coinBorderAudioClip;
	public AudioClip coinAudioClip;
	public AudioClip coinPockettedAudioClip;
	public CoinDragScript coin_drag_script;
	/// <summary>
	/// Filled in Start from the material, so the alpha changes below can reuse the original RGB;
	/// Start has to run before any trigger fires.
	/// </summary>
	Color coinColor;

	private RaycastHit hit;
	private Rigidbody rb;

	void Start () {
		rb = GetComponent<Rigidbody> ();
		coinColor = GetComponent<Renderer>().material.color;
		// The drag component starts disabled, and no code in this script turns it back on.
		coin_drag_script.enabled = false;
	}

	void OnTriggerEnter(Collider col){

		//If board is aligned, board and coins collider will be triggered-------------------------
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains(gameObject.name)) {
			// Only the coin whose name appears in coinPlacementName changes the shared flag; for
			// any other coin this branch does nothing.
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			//Change color to transperent if touched other coins inside board circle
			GetComponent<Renderer>().material.color = new Color(coinColor.r,coinColor.g,coinColor.b,0.8f);
		}
		//-----------------------------------------------------------------------------------------
		if (col.gameObject.tag == "boardhole") {
			// Removing every constraint lets the coin move and tip freely over the hole;
			// OnTriggerExit puts the freezes back.
			rb.constraints = RigidbodyConstraints.None;
		}

		//If ball is pocketted in any of four holes---------------------------------------------
		if (col.gameObject.tag == "hole" && StandardTouchScript.isQueenRequireCommonCoin==false) {
			// With isQueenRequireCommonCoin false, every pocketed black coin counts for player 2.
			SoundManager.coinPockettedAudioSource.Play();
			SoundManager.coinPockettedAudioSource.volume = 0.6f;
			// The old score is stored before the increment, so player2PreviousScore and
			// player2PockettedScore hold the values from before and after this pocket.
			StandardTouchScript.player2PreviousScore = StandardTouchScript.player2PockettedScore;
			StandardTouchScript.isNewTurnStarted = false;
			StandardTouchScript.coinsPockettedList.Add("black");
			StandardTouchScript.player2PockettedScore++;
			StandardTouchScript.blackCoinsStack.Add(gameObject);
			// Each pocketed black coin adds 0.5 to the shared x offset, which keeps stacked coins
			// from overlapping. If the offset starts at 0, the third coin sits at x 1.5, y 0.3, z
			// 6.71 times playerDirection.
			StandardTouchScript.blackHeightIndex += 0.5f;
			// The last list entry is this gameObject, which was added just above.
			StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.position = new Vector3 (StandardTouchScript.blackHeightIndex, 0.3f, 6.71f*StandardTouchScript.playerDirection);
			StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.rotation = StandardTouchScript.coinsInitialRotation;
			// A kinematic body is not moved by physics, so the coin stays where it was placed.
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}
		// When the queen needs a covering coin, what is recorded depends on which colour is
		// needed.
		if (col.gameObject.tag == "hole" && StandardTouchScript.isQueenRequireCommonCoin==true) {
			SoundManager.coinPockettedAudioSource.Play();
			SoundManager.coinPockettedAudioSource.volume = 0.6f;
			// If a black coin is needed, pocketing this one also gives the queen to player 2 and
			// sets queenBelong to null.
			if(StandardTouchScript.isQueenRequireBlackCoin==true){
				StandardTouchScript.player2PreviousScore = StandardTouchScript.player2PockettedScore;
				StandardTouchScript.isNewTurnStarted = false;
				StandardTouchScript.coinsPockettedList.Add("black");
				StandardTouchScript.player2PockettedScore++;
				StandardTouchScript.whoGotQueen = "player2";
				StandardTouchScript.queenBelong = null;
				StandardTouchScript.blackCoinsStack.Add(gameObject);
				StandardTouchScript.blackHeightIndex += 0.5f;
				StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.position = new Vector3 (StandardTouchScript.blackHeightIndex, 0.3f, 6.71f*StandardTouchScript.playerDirection);
				StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.rotation = StandardTouchScript.coinsInitialRotation;
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			}
			// If a white coin is needed, the black coin is still scored and stacked for player 2,
			// but the queen fields are left as they are. If neither flag is set, only the sound
			// plays.
			if(StandardTouchScript.isQueenRequireWhiteCoin){
				StandardTouchScript.coinsPockettedList.Add("black");
				StandardTouchScript.player2PreviousScore = StandardTouchScript.player2PockettedScore;
				StandardTouchScript.isNewTurnStarted = false;
				StandardTouchScript.player2PockettedScore++;
				StandardTouchScript.blackCoinsStack.Add(gameObject);
				StandardTouchScript.blackHeightIndex += 0.5f;
				StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.position = new Vector3 (StandardTouchScript.blackHeightIndex, 0.3f, 6.71f*StandardTouchScript.playerDirection);
				StandardTouchScript.blackCoinsStack[StandardTouchScript.blackCoinsStack.Count - 1].transform.rotation = StandardTouchScript.coinsInitialRotation;
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			}
		}
		//-------------------------------------------------------------------------------------------
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "boardhole") {
			// Leaving the hole resets the rotation to coinRotationValue and freezes the Y position
			// and every rotation axis again, which keeps the coin flat on the board.
			gameObject.transform.localRotation = StandardTouchScript.coinRotationValue;
			rb.constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}

		//If board is aligned, board and coins collider will be triggered-------------------------
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains(gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
			//Restore color to original if touched other coins between inside board circle
			GetComponent<Renderer>().material.color = new Color(coinColor.r,coinColor.g,coinColor.b,1);
		}
		//-----------------------------------------------------------------------------------------
	}

	/// <summary>
	/// This runs on every physics step while the overlap lasts. It keeps the flag true, turns off
	/// gravity and makes the mesh collider a trigger, so the placed coin passes through the other
	/// coins.
	/// </summary>
	void OnTriggerStay(Collider col){
		
		//Maintaing alignment between coins and board--------------------------------------------
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains(gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			gameObject.GetComponent<Rigidbody> ().useGravity=false;
			gameObject.GetComponent<MeshCollider> ().isTrigger=true;
			//Change color to transperent if touched other coins inside board circle
			GetComponent<Renderer>().material.color = new Color(coinColor.r,coinColor.g,coinColor.b,0.8f);
		}
		//-----------------------------------------------------------------------------------------
		if (col.gameObject.tag == "boardhole") {
			rb.constraints = RigidbodyConstraints.None;
		}
	}

	/// <summary>
	/// Separation clears the flag and restores alpha, but gravity stays off and the collider stays
	/// a trigger.
	/// </summary>
	void OnCollisionExit(Collision col){
		//If board is aligned, board and coins collider will be triggered-------------------------
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains(gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
			gameObject.GetComponent<Rigidbody> ().useGravity=false;
			gameObject.GetComponent<MeshCollider> ().isTrigger=true;
			//Restore color to original if touched other coins between inside board circle
			GetComponent<Renderer>().material.color = new Color(coinColor.r,coinColor.g,coinColor.b,1);
		}
		//-----------------------------------------------------------------------------------------
	}

	void OnCollisionEnter(Collision col){
		//Audio for coins colliding with coins----------------------------------------------------
		if (col.gameObject.tag == "coins") {
			// Volume is speed over 10, capped at 1. Speed 4 gives 0.4, and speed 12 gives 1.
			SoundManager.coin_coin_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10)/10;
			SoundManager.coin_coin_AudioSource.Play();
		}
		//----------------------------------------------------------------------------------------
		if (col.gameObject.tag == "border") {
			// Border hits use the same speed-to-volume mapping as coin hits.
			SoundManager.coin_border_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10)/10;
			SoundManager.coin_border_AudioSource.Play();
		}
		//If board is aligned, board and coins collider will be triggered-------------------------
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains(gameObject.name)) {
			// A solid hit during placement switches the collider to a trigger, so later contact
			// with coins arrives through the trigger callbacks above.
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			gameObject.GetComponent<Rigidbody> ().useGravity=false;
			gameObject.GetComponent<MeshCollider> ().isTrigger=true;
			//Change color to transperent if touched other coins inside board circle
			GetComponent<Renderer>().material.color = new Color(coinColor.r,coinColor.g,coinColor.b,0.8f);
		}
		//-----------------------------------------------------------------------------------------

	}
}
