/*
 * Reacts to the queen's trigger contacts. During queen placement, overlapping any "coins" object
 * sets the shared touching flag and fades the queen to 0.4 alpha, and leaving restores it.
 * Entering or leaving a "boardhole" removes all rigidbody constraints. Entering a "hole" pockets
 * the queen: it records ownership and the cover-coin requirements by turn, then parks the queen
 * beside the board as kinematic.
 */
using UnityEngine;

public class QueenCoinScript : MonoBehaviour
{
    public QueenCoinDragScript coin_drag_script;

    /// <summary>
    /// The material colour at start, reused so only alpha changes.
    /// </summary>
    private Color coinColor;

    // Use this for initialization
    void Start()
    {
        coinColor = gameObject.GetComponent<Renderer>().material.color;
        // Dragging stays off until something outside this script enables it.
        coin_drag_script.enabled = false;

    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 0.4f);
        }

        if (col.gameObject.tag == "boardhole")
        {

            // Removing the constraints undoes the Y freeze set after placement, so the queen can
            // drop into the hole.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        }

        if (col.gameObject.tag == "hole")
        {
            // On turn 1 the queen goes to player2 and needs a black coin. On turn 0 it goes to
            // player1 and needs a white one.
            if (StandardTouchScript.playerTurn == 1)
            {

                StandardTouchScript.blackQueen = true;
                StandardTouchScript.coinsPockettedList.Add("red");


                StandardTouchScript.queenBelong = "player2";
                StandardTouchScript.isQueenRequireBlackCoin = true;
                StandardTouchScript.isQueenRequireCommonCoin = true;
                // With playerDirection 1 it parks at z = 6.71, and with -1 at z = -6.71.
                gameObject.transform.position = new Vector3(-2f, 0.3f, 6.71f * StandardTouchScript.playerDirection);
                gameObject.transform.rotation = StandardTouchScript.coinsInitialRotation;
                gameObject.GetComponent<Rigidbody>().isKinematic = true;

            }
            else
            {
                StandardTouchScript.whiteQueen = true;
                StandardTouchScript.coinsPockettedList.Add("red");

                StandardTouchScript.queenBelong = "player1";
                StandardTouchScript.isQueenRequireWhiteCoin = true;
                StandardTouchScript.isQueenRequireCommonCoin = true;
                // Mirrors the other branch: z = -6.71 when playerDirection is 1.
                gameObject.transform.position = new Vector3(-2f, 0.3f, -6.71f * StandardTouchScript.playerDirection);
                gameObject.transform.rotation = StandardTouchScript.coinsInitialRotation;
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
            }

            StandardTouchScript.isQueenPocketted = true;
            StandardTouchScript.isNewTurnStarted = false;
        }
    }

    /// <summary>
    /// Sets the flag again every physics step. If the queen leaves one coin while still overlapping
    /// another, the flag cleared by OnTriggerExit returns at once.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = true;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 0.4f);
        }

    }

    void OnTriggerExit(Collider col)
    {

        if (col.gameObject.tag == "boardhole")
        {

            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


        }

        // Clears the flag and restores full alpha. Any coin still overlapping sets it again
        // through OnTriggerStay.
        if (col.gameObject.tag == "coins" && StandardTouchScript.isQueenBeingPlaced)
        {
            StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle = false;
            gameObject.GetComponent<Renderer>().material.color = new Color(coinColor.r, coinColor.g, coinColor.b, 1f);
        }

    }
}
