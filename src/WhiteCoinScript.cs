/*
 * Handles a white coin's physics events. Collisions with coins or the border play a sound whose
 * volume follows the coin's speed. While this coin's name is in
 * StandardTouchScript.coinPlacementName, touching another coin raises a shared flag and fades the
 * coin to 0.8 alpha. A "boardhole" trigger frees the rigidbody while the coin is inside it and
 * locks it again on exit. A "hole" trigger pockets the coin for player1 and moves it to a
 * kinematic stack; when the queen needs a cover coin, the queen flags choose what else is
 * recorded.
 */
using UnityEngine;

public class WhiteCoinScript : MonoBehaviour {

	public AudioSource coinAudioSource;
	public AudioClip coinBorderAudioClip;
	public AudioClip coinAudioClip;
	public AudioClip coinPockettedAudioClip;

	public CoinDragScript coin_drag_script;
	public static Vector3 coinsLastPosition;

	/// <summary>
	/// Captured in Start; later code changes only the alpha, so setting alpha back to 1 restores
	/// the original look.
	/// </summary>
	private Color coinColor;

	private RaycastHit hit;
	private Rigidbody rb;

	void Start () {
		rb = GetComponent<Rigidbody > ();
		coinColor = GetComponent <Renderer> ().material.color;
		coin_drag_script.enabled = false;
	}
	
	void OnTriggerEnter(Collider col) {
		
		// Only a coin named in coinPlacementName reacts to other coins here, and the flag it sets
		// is shared rather than kept per coin.
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains (gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			GetComponent <Renderer> ().material.color = new Color (coinColor.r,coinColor.g, coinColor.b, 0.8f);
		}
		if(col.gameObject.tag == "boardhole") {
			// Removing every constraint lets the coin fall and tilt over the hole; OnTriggerStay
			// keeps reapplying this.
			GetComponent <Rigidbody >().constraints = RigidbodyConstraints.None;
		}
		// This branch and the next are split by isQueenRequireCommonCoin, so one pocketing runs at
		// most one of them.
		if (col.gameObject.tag == "hole" && !StandardTouchScript.isQueenRequireCommonCoin) {
			
			SoundManager.coinPockettedAudioSource.Play ();
			SoundManager.coinPockettedAudioSource.volume = 0.6f;
			
			// The score is saved before the increment: with 3 points, player1PreviousScore becomes
			// 3 and the score becomes 4.
			StandardTouchScript.player1PreviousScore = StandardTouchScript.player1PockettedScore;
			StandardTouchScript.isNewTurnStarted = false;
			StandardTouchScript.coinsPockettedList.Add ("white");
			StandardTouchScript.player1PockettedScore++;
			StandardTouchScript.isWhitePocketted = true;

			StandardTouchScript.whiteCoinsStack.Add(gameObject);
			// Each pocketed white coin moves 0.5 further along x, and the z side flips sign with
			// playerDirection.
			StandardTouchScript.whiteHeightIndex += 0.5f;
			StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.position = new Vector3(StandardTouchScript.whiteHeightIndex,0.3f,-6.71f *StandardTouchScript.playerDirection);
			StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.rotation = StandardTouchScript.coinsInitialRotation;
			// The coin is made kinematic so physics no longer moves it from its stack spot.
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
		if (col.gameObject.tag == "hole" && StandardTouchScript.isQueenRequireCommonCoin) {

			SoundManager.coinPockettedAudioSource.Play ();
			SoundManager.coinPockettedAudioSource.volume = 0.6f;

			// Pocketing white while the queen needs a white cover also gives the queen to player1
			// and clears queenBelong.
			if (StandardTouchScript.isQueenRequireWhiteCoin) {
				StandardTouchScript.player1PreviousScore = StandardTouchScript.player1PockettedScore;
				StandardTouchScript.isNewTurnStarted = false;
				StandardTouchScript.coinsPockettedList.Add ("white");
				StandardTouchScript.player1PockettedScore++;
				StandardTouchScript.whoGotQueen = "player1";
				StandardTouchScript.queenBelong = null;
				StandardTouchScript.isWhitePocketted = true;

				StandardTouchScript.whiteCoinsStack.Add(gameObject);
				StandardTouchScript.whiteHeightIndex += 0.5f;
				StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.position = new Vector3(StandardTouchScript.whiteHeightIndex,0.3f,-6.71f *StandardTouchScript.playerDirection);
				StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.rotation = StandardTouchScript.coinsInitialRotation;
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			// For a black cover the white coin still scores for player1, but the queen is not
			// awarded and isWhitePocketted is left as it was.
			if (StandardTouchScript.isQueenRequireBlackCoin) {
				StandardTouchScript.coinsPockettedList.Add ("white");
				StandardTouchScript.player1PreviousScore = StandardTouchScript.player1PockettedScore;
				StandardTouchScript.isNewTurnStarted = false;
				StandardTouchScript.player1PockettedScore++;

				StandardTouchScript.whiteCoinsStack.Add(gameObject);
				StandardTouchScript.whiteHeightIndex += 0.5f;
				StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.position = new Vector3(StandardTouchScript.whiteHeightIndex,0.3f,-6.71f *StandardTouchScript.playerDirection);
				StandardTouchScript.whiteCoinsStack[StandardTouchScript.whiteCoinsStack.Count-1].transform.rotation = StandardTouchScript.coinsInitialRotation;
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.tag == "boardhole") {
			gameObject .transform.localRotation = StandardTouchScript.coinRotationValue;
			// Leaving the hole area restores the shared rotation and freezes all rotation and
			// vertical position, so the coin can only slide in X and Z.
			GetComponent <Rigidbody >().constraints = RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationZ;
		}
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains (gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
			GetComponent <Renderer> ().material.color = new Color (coinColor.r,coinColor.g, coinColor.b, 1f);
		}
	}

	/// <summary>
	/// Reapplies the enter logic every physics step while the overlap lasts, so the shared flag and
	/// the fading come back even after another coin's exit has cleared the flag.
	/// </summary>
	void OnTriggerStay(Collider col) {
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains (gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			GetComponent <Renderer> ().material.color = new Color (coinColor.r,coinColor.g, coinColor.b, 0.8f);
		}
		if(col.gameObject.tag == "boardhole") {
			GetComponent <Rigidbody >().constraints = RigidbodyConstraints.None;
		}
	}
	void OnCollisionEnter(Collision col) {

		if (col.gameObject.tag == "coins") {
			// Volume is speed over 10, capped at 1. A speed of 4.5 gives 0.45, and 12 gives 1.
			SoundManager.coin_coin_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10)/10 ;
			SoundManager.coin_coin_AudioSource.Play ();	
		}
		if (col.gameObject.tag == "border") {

			// Uses the same speed-to-volume scaling as coin hits.
			SoundManager.coin_border_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10)/10 ;	
			SoundManager.coin_border_AudioSource.Play ();	
		}

		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains (gameObject.name)) {
			
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
			// During placement a touching coin stops using gravity and becomes a trigger, so later
			// contacts reach the trigger methods instead.
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			gameObject.GetComponent<MeshCollider> ().isTrigger = true;
			GetComponent <Renderer> ().material.color = new Color (coinColor.r,coinColor.g, coinColor.b, 0.8f);
		}
	}

	void OnCollisionExit(Collision col) {
		
		if (col.gameObject.tag == "coins" && StandardTouchScript.coinPlacementName.Contains (gameObject.name)) {
			StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
			// On exit gravity stays off and the collider stays a trigger; only the flag and full
			// opacity are restored.
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			gameObject.GetComponent<MeshCollider> ().isTrigger = true;
			GetComponent <Renderer> ().material.color = new Color (coinColor.r,coinColor.g, coinColor.b, 1f);
		}
	}
}
