/*
 * Runs one carrom board from the striker's side. Start resets the static game state and places the
 * striker and on-screen buttons for the chosen seating. Touch gestures let a player drag on the
 * striker to build a shot strength and then release it into physics. Trigger and collision
 * callbacks treat a pocketed striker as a foul, play hit sounds whose volume follows speed, and
 * pin any coin the striker overlaps while it is being positioned. Each frame, Update waits until
 * the striker and nineteen tracked coins have settled, then reads the shot log to return penalty
 * coins, settle the queen, choose the next turn and detect a board win.
 */
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;
using TouchScript.Layers;
using TouchScript;
using UnityEngine.UI;
public class StandardTouchScript : MonoBehaviour
{

    /// <summary>
    /// Multiplies the x offset of the ready-to-strike buttons placed in Start. A value of 1 keeps
    /// the offsets as written and -1 mirrors them across the panel, e.g. 410 becomes -410.
    /// </summary>
    public static int strikeButtonDirection = 1;

    /// <summary>
    /// Set true once a board win has been scored. After that, the win block in Update does not run
    /// again, and the settle step no longer raises isBoardWin.
    /// </summary>
    private bool isGameOver;
    /// <summary>
    /// Number of "white" entries in the shot log for the shot that just settled. FoulRoutine reads
    /// it to decide how many white coins to take back, and Update zeroes it after the turn
    /// decision.
    /// </summary>
    private int whiteCoinsInTurn;
    private int blackCoinsInTurn;
    /// <summary>
    /// Log of the current shot. Update compares its entries against "white", "black", "red" and
    /// "foul", and OnReleased adds "null" when a shot starts. It is cleared after every settled
    /// shot unless a board win is pending.
    /// </summary>
    public static List<string> coinsPockettedList = new List<string>();
    public static string[] coinName = new string[2];
    public static bool whiteQueen, blackQueen;
    /// <summary>
    /// Pocketed white coins in the order they were added, so the last element is the most recent.
    /// Penalties always take coins from the end and then remove them.
    /// </summary>
    public static List<GameObject> whiteCoinsStack = new List<GameObject>();
    public static List<GameObject> blackCoinsStack = new List<GameObject>();
    bool isGameEnded;
    public Image player1_Tex, player2_Tex;
    public Sprite black, white;
    /// <summary>
    /// Raised when the queen is sent back to its start position so that it can be dragged into
    /// place again.
    /// </summary>
    public static bool isQueenBeingPlaced = false;
    /// <summary>
    /// Sign applied to every touch coordinate before the drag length is measured. Start sets it to
    /// 1.
    /// </summary>
    public static int direction = 1;
    string singleBoardWinner;
    /// <summary>
    /// Starts as null in Start. Update sets it to "Finish" when a board is won and to "Ended" when
    /// GameUIScript reports the game has ended.
    /// </summary>
    public static string gameStatusFlag;
    public RectTransform doneGO;
    public GameObject childStrikerGO;
    /// <summary>
    /// With 1, player one plays from the near side using the white sprite and player1Camera. Any
    /// other value swaps the sprites, the cameras and the striker start positions.
    /// </summary>
    public static int playerDirection = 1;
    public GameObject whiteRef, blackRef;
    /// <summary>
    /// Update reads indices 0 to 18 of this list every frame while a shot is settling, so it must
    /// hold at least nineteen bodies.
    /// </summary>
    public List<Rigidbody> coinsCollection = new List<Rigidbody>();
    /// <summary>
    /// Coins in this list are held below a height each frame. See Update.
    /// </summary>
    public List<GameObject> coinList = new List<GameObject>();
    /// <summary>
    /// Local positions and rotations copied from the reference objects and the queen in Start.
    /// Coins taken back as penalties are moved to these spots.
    /// </summary>
    public static Vector3 whitePosRef, blackPosRef, queenPosRef;
    public static Quaternion coinRotationValue, blackRefCoinRotation;
    public static Vector3 carromCentre;
    public static string queenBelong;
    public static GameObject whiteCoinRef;
    /// <summary>
    /// Reset to zero in Start. No other code in this class changes it.
    /// </summary>
    public static int coinsInHoleCount = 0;
    public static int pockettedCount = 0;

    public AudioClip foulAudioClip;
    public AudioClip strikerBorderAudioClip;
    public AudioClip strikerCoinAudioClip;
    public AudioSource strikerAudioSource;

    /// <summary>
    /// Reset to zero in Start. No other code in this class changes it.
    /// </summary>
    public static int dueCountIndex = 0;
    public static bool isPlayer1_TurnProgress = false, isPlayer2_TurnProgress = false;

    public static int player1Points, player2Points;
    Color strikerColor;

    /// <summary>
    /// While true, drag and release input does not aim or fire the striker. Every coin taken back
    /// by a penalty sets it.
    /// </summary>
    public static bool isCoinBeingPlaced;
    public static bool isCoinPlacementPossible;
    public static bool isCoinTouching_OtherCoins_BoardCircle;
    /// <summary>
    /// Starts as "none" in Start. The name of each coin taken back by a penalty is appended to it.
    /// </summary>
    public static string coinPlacementName;
    /// <summary>
    /// Incremented once for every coin taken back from a stack by a foul or by paying off a due.
    /// </summary>
    public static int numberOfCoinsToBePlaced = 0;
    /// <summary>
    /// Penalty coins owed by a colour whose stack was empty when the penalty fell due. Update pays
    /// them back as soon as that stack holds coins, and an unpaid count is added to the opponent's
    /// winning margin.
    /// </summary>
    public static int whiteDueCount = 0, blackDueCount = 0;
    public Text player1DueCountLabel, player1DueCountLabelAsCameraII;
    public Text player2DueCountLabel, player2DueCountLabelAsCameraI;
    public static Vector3 carromCentrePosition;
    Quaternion strikerInitialRotation;
    /// <summary>
    /// Shot strength built from the drag length. OnDrag keeps it between 0 and 30.
    /// </summary>
    float force = 10;
    public GameObject readyToStrikeText_player1, readyToStrikeText_player2;
    public static int currentLevel;
    public GameObject strikerAlignmentPlayer_1, readyToStrikePlayer_1, strikerAlignmentPlayer_2, readyToStrikePlayer_2;
    public GameObject firstPlayerCamera, secondPlayerCamera;
    public GameObject coinSetsScreen;
    public GameObject player1;
    /// <summary>
    /// Touch vectors built from screen positions. The z component copies y, so vertical movement is
    /// counted twice in the magnitude.
    /// </summary>
    Vector3 firstTouchPosition, secondTouchPosition, currentTouchMovement;
    public static bool isWhitePocketted, isBlackPocketted, isQueenPocketted;
    public static bool isQueenRequireBlackCoin, isQueenRequireWhiteCoin, isQueenRequireCommonCoin;
    Rigidbody rb;
    /// <summary>
    /// isStrikerAlignment is set at the start of each turn, and it is what makes overlapped coins
    /// freeze. isReadyToStrike gates aiming and firing.
    /// </summary>
    public static bool isStrikerAlignment, isReadyToStrike;
    bool isStrikeDone;
    Vector3 strikerLastPosition;
    /// <summary>
    /// 0 means player one is shooting and 1 means player two is shooting.
    /// </summary>
    public static int playerTurn;
    public static string currentPlayerName;
    /// <summary>
    /// Set when the striker enters a hole, so that only one foul is logged per shot. FoulRoutine
    /// clears it after its delay.
    /// </summary>
    bool isStrikerFoul;
    Vector3 player1InitialPos, player2InitialPos;
    Quaternion striker1InitialRotation, striker2InitialRotation;
    public GameObject whitePockettedMessageGO, blackPockettedMessageGO, queenPockettedMessageGO;
    /// <summary>
    /// Pocketed-coin scores. A foul or a due payment lowers them by one per coin, and either score
    /// reaching 9 ends the board.
    /// </summary>
    public static int player1PockettedScore, player2PockettedScore;
    public GameObject playerFoulScreen;
    public GameObject queenGO;
    /// <summary>
    /// World position of the queen at Start. The queen is sent back here when it has to be placed
    /// again.
    /// </summary>
    Vector3 queenStartPos;
    float clampValue;
    /// <summary>
    /// Set when a turn has been set up, and it stops Update from evaluating the same settled board
    /// again. OnReleased clears it once a shot is moving.
    /// </summary>
    public static bool isNewTurnStarted;
    public static bool isQueenPockettedSuccessfully;
    public static int player1PreviousScore = 0, player2PreviousScore = 0;
    public GameObject player1Camera, player2Camera;
    public GameObject whiteCoinPrefab, blackCoinPrefab;
    /// <summary>
    /// Lowered by 0.5 for each coin removed from the matching pocketed stack.
    /// </summary>
    public static float whiteHeightIndex, blackHeightIndex;
    public static bool isWrongCoin;
    public GameObject wrongCoinMessageGO;
    public static GameObject queenCoin;
    RaycastHit hit;
    public static Quaternion coinsInitialRotation;
    public GameObject coinGO;
    /// <summary>
    /// Holds "none", "player1" or "player2". The board-win scoring reads it to grant the queen
    /// bonus.
    /// </summary>
    public static string whoGotQueen;
    public static string whoWonBoard;
    public static string boardwinner;
    public static bool isBoardWin;
    /// <summary>
    /// Winning margin worked out in Update: the score difference, plus 5 for the queen outside
    /// match play, plus the loser's unpaid dues.
    /// </summary>
    public static int playerWinByPoints;
    public GameObject boardWinScreen;
    public Text winMessageLabel;
    PinnedTransformGesture pinTG;
    public static bool isCarromGameStarted = false;
    public static bool isStrikerTouchingSideCoins = false;
    public static bool isStrikerTouchingPlayerCoinsBetweenLines = false;
    public Image progressBarImage, progressBarImage_player2;
    public static bool isCoinRotate;
    public static int player1LastScore, player2LastScore;

    /// <summary>
    /// Asks the application to close. Application.Quit has no effect when the game is running
    /// inside the Unity editor.
    /// </summary>
    public void quitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Waits 1.5 seconds and then hides the white-pocketed message. The black and queen versions
    /// below work the same way for their own messages.
    /// </summary>
    IEnumerator WhiteCoinMessage()
    {
        yield return new WaitForSeconds(1.5f);
        whitePockettedMessageGO.SetActive(false);
    }
    IEnumerator BlackCoinMessage()
    {
        yield return new WaitForSeconds(1.5f);
        blackPockettedMessageGO.SetActive(false);
    }
    IEnumerator QueenCoinMessage()
    {
        yield return new WaitForSeconds(1.5f);
        queenPockettedMessageGO.SetActive(false);
    }

    /// <summary>
    /// Takes coins back from the shooter's pocketed stack after a foul. The loop runs right away
    /// inside StartCoroutine, before Update carries on, so it sees the turn counts before they are
    /// cleared. Only the foul screen and the foul flag wait for the delay.
    /// </summary>
    IEnumerator FoulRoutine()
    {
        switch (currentPlayerName)
        {
            case "player1":
                // The loop runs once more than the number of own coins pocketed in the shot: one
                // base penalty plus one for each. For example, 2 whites pocketed gives 3 passes.
                // With 5 coins in the stack, 3 coins return and the score drops by 3. With 1 coin
                // in the stack, 1 coin returns and whiteDueCount rises by 2.
                for (int i = 0; i <= (whiteCoinsInTurn); i++)
                {
                    if (whiteCoinsStack.Count > 0)
                    {
                        SoundManager.foulAudioSource.Play();
                        isCoinBeingPlaced = true;
                        // All the steps below work on the top coin, at index Count-1. That coin is
                        // removed only at the end of the pass, so every step touches the same
                        // coin.
                        coinPlacementName += whiteCoinsStack[whiteCoinsStack.Count - 1].name;
                        // Turns on dragging and the coin's first two child objects so the player
                        // can place the returned coin by hand.
                        whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                        whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true);
                        whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true);

                        // The coin is made kinematic and released from its constraints so it stays
                        // at the reference spot, unaffected by physics, until it is placed.
                        whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
                        whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localPosition = whitePosRef;
                        whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localRotation = coinRotationValue;

                        // Removing the coin last is what moves the next pass on to the coin below
                        // it.
                        whiteCoinsStack.RemoveAt(whiteCoinsStack.Count - 1);
                        whiteHeightIndex -= 0.5f;

                        player1PockettedScore--;
                        numberOfCoinsToBePlaced++;
                    }
                    else
                    {
                        // Nothing is left to take back, so the penalty is carried as a due and
                        // paid later in Update.
                        whiteDueCount++;
                    }
                }
                break;
            case "player2":
                // Same procedure as the white branch, using the black stack, the black reference
                // position and rotation, and player two's score.
                for (int i = 0; i <= (blackCoinsInTurn); i++)
                {
                    if (blackCoinsStack.Count > 0)
                    {
                        SoundManager.foulAudioSource.Play();
                        isCoinBeingPlaced = true;
                        coinPlacementName += blackCoinsStack[blackCoinsStack.Count - 1].name;
                        blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                        blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true);
                        blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true);
                        blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
                        blackCoinsStack[blackCoinsStack.Count - 1].transform.localPosition = blackPosRef;
                        blackCoinsStack[blackCoinsStack.Count - 1].transform.localRotation = blackRefCoinRotation;

                        blackCoinsStack.RemoveAt(blackCoinsStack.Count - 1);
                        blackHeightIndex -= 0.5f;

                        player2PockettedScore--;
                        numberOfCoinsToBePlaced++;
                    }
                    else
                    {
                        blackDueCount++;
                    }

                }
                break;
        }
        // The foul screen stays visible for half a second. Clearing isStrikerFoul afterwards lets
        // a later shot be logged as a foul again.
        yield return new WaitForSeconds(0.5f);
        playerFoulScreen.SetActive(false);
        isStrikerFoul = false;

    }

    /// <summary>
    /// Handles the striker entering trigger volumes. These trigger paths only fire while the
    /// striker's collider is a trigger, which is how it is set between shots.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // The isStrikerFoul guard makes a hole count only once per shot even if the striker
        // touches it again. Making the striker kinematic stops its motion in the pocket.
        if (col.gameObject.tag == "hole" && !isStrikerFoul)
        {
            SoundManager.coinPockettedAudioSource.Play();
            isStrikerFoul = true;
            player1.GetComponent<Rigidbody>().isKinematic = true;
            playerFoulScreen.SetActive(true);

            // This marker makes the turn logic withhold the queen reward, and FoulRoutine runs
            // once the board settles.
            coinsPockettedList.Add("foul");
        }
        // Inside a board-hole volume the striker is released from its constraints. OnTriggerExit
        // restores them.
        if (col.gameObject.tag == "boardhole")
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

        if (col.gameObject.tag == "sidecoins")
        {
            // A side coin closer than 0.24 clears the flag, and one farther away sets it. For
            // example, 0.2 clears it and 0.3 sets it.
            if (Vector3.Distance(col.gameObject.transform.position, transform.position) < 0.24f)
            {
                isStrikerTouchingSideCoins = false;
            }
            else
            {
                isStrikerTouchingSideCoins = true;
            }

        }
        // While the striker is being lined up, it is made fully transparent over a coin. The coin
        // is frozen and made kinematic so that moving the striker cannot push it.
        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r, strikerColor.g, strikerColor.b, 0);
            isStrikerTouchingPlayerCoinsBetweenLines = true;
            col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
    /// <summary>
    /// Runs every physics step during an overlap, so the same flags and freezes stay applied for as
    /// long as the striker remains over a coin or hole.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "boardhole")
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        if (col.gameObject.tag == "sidecoins")
        {
            if (Vector3.Distance(col.gameObject.transform.position, transform.position) < 0.24f)
            {
                isStrikerTouchingSideCoins = false;
            }
            else
            {
                isStrikerTouchingSideCoins = true;
            }

        }
        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r, strikerColor.g, strikerColor.b, 0);
            isStrikerTouchingPlayerCoinsBetweenLines = true;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;

            col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

    }
    /// <summary>
    /// Undoes what the enter and stay handlers applied once the striker leaves each kind of volume.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "boardhole")
        {
            // Leaving a board hole restores the striker's starting rotation and locks its rotation
            // again.
            gameObject.transform.rotation = strikerInitialRotation;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }

        if (col.gameObject.tag == "sidecoins")
        {
            isStrikerTouchingSideCoins = false;
        }
        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            // The striker's colour goes back to the colour captured in Start, which restores its
            // alpha.
            player1.GetComponent<Renderer>().material.color = strikerColor;
            isStrikerTouchingPlayerCoinsBetweenLines = false;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;

            // The coin becomes dynamic again but keeps its height and rotation locked, so it can
            // only slide across the board.
            col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        }

    }
    /// <summary>
    /// Plays hit sounds with a volume equal to the striker's speed, capped at 10, divided by 10.
    /// For example, a speed of 4 gives volume 0.4 and a speed of 15 gives 1.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag == "border")
        {
            SoundManager.striker_border_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10) / 10f;
            SoundManager.striker_border_AudioSource.Play();
        }
        if (col.gameObject.tag == "coins")
        {
            SoundManager.striker_coin_AudioSource.volume = Mathf.Clamp(rb.velocity.magnitude, 0, 10) / 10f;
            SoundManager.striker_coin_AudioSource.Play();
        }
        // This repeats the alignment handling for a solid collision. Here the coin is only made
        // kinematic. Stay also freezes it, and Exit releases it.
        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r, strikerColor.g, strikerColor.b, 0);
            isStrikerTouchingPlayerCoinsBetweenLines = true;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;

        }

    }
    /// <summary>
    /// Keeps a touching coin frozen and the striker transparent for every step of contact while the
    /// striker is being aligned.
    /// </summary>
    void OnCollisionStay(Collision col)
    {

        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            player1.GetComponent<Renderer>().material.color = new Color(strikerColor.r, strikerColor.g, strikerColor.b, 0);
            isStrikerTouchingPlayerCoinsBetweenLines = true;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

    }
    /// <summary>
    /// Once contact ends during alignment, the striker becomes visible again and the coin gets back
    /// its plane-only movement.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "coins" && isStrikerAlignment)
        {
            player1.GetComponent<Renderer>().material.color = strikerColor;
            isStrikerTouchingPlayerCoinsBetweenLines = false;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;

            col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        }
    }








    public void exitButton()
    {

    }
    public void newGameButton()
    {

    }

    /// <summary>
    /// Statics keep their values across scene loads, so every shared field is reset here before a
    /// board starts. rb is also cached here, and Update, OnPressed and OnCollisionEnter all read
    /// it.
    /// </summary>
    void Start()
    {
        isGameOver = false;
        whiteQueen = false;
        blackQueen = false;
        blackCoinsStack.Clear();
        whiteCoinsStack.Clear();
        isQueenBeingPlaced = false;
        gameStatusFlag = null;
        // The button's position is read before any change so that both seating branches work from
        // the same base position.
        Vector3 donePosition = doneGO.transform.position;
        childStrikerGO.SetActive(false);
        // Near-side and far-side striker starts. When playerDirection is 1 the multiplier leaves
        // the z values as written, and otherwise the two positions are swapped.
        if (playerDirection == 1)
        {
            player1InitialPos = new Vector3(2.26f, 0.2f, -4.17f * playerDirection);
            player2InitialPos = new Vector3(2.26f, 0.2f, 4.08f * playerDirection);
        }
        else
        {
            player1InitialPos = new Vector3(2.26f, 0.2f, 4.08f);
            player2InitialPos = new Vector3(2.26f, 0.2f, -4.17f);
        }
        if (playerDirection == 1)
        {
            player1_Tex.sprite = white;
            player2_Tex.sprite = black;
            player1Camera.SetActive(true);
            player2Camera.SetActive(false);
            // The striker always starts at player one's seat. Only which side counts as player one
            // changes.
            player1.transform.position = player1InitialPos;

            doneGO.transform.position = donePosition;
            doneGO.transform.rotation = new Quaternion(0, 0, 0, 1);

            coinSetsScreen.transform.rotation = new Quaternion(0, 0, 0, 1);
            // Places player one's ready button 410 units to the side and 225 units below centre.
            // "right" and "default" give the same position, and "left" mirrors it.
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "left")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "right")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(-410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "default")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(-410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "left")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(-410 * strikeButtonDirection, 225, 0);
                // A quaternion of (0,0,1,0) is a 180-degree turn about z, so the far player's
                // button reads upright from across the board.
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 1, 0);

            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "right")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(410 * strikeButtonDirection, 225, 0);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 1, 0);


            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "default")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(410 * strikeButtonDirection, 225, 0);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 1, 0);

            }
        }
        else
        {
            // Mirrored seating: sprites and cameras are swapped and the striker starts at the far
            // position.
            player1_Tex.sprite = black;
            player2_Tex.sprite = white;
            player1Camera.SetActive(false);
            player2Camera.SetActive(true);
            player1.transform.position = player2InitialPos;

            // The coin sets screen and the done button are turned 180 degrees, and the done button
            // is raised 255 units to face the far seat.
            coinSetsScreen.transform.rotation = new Quaternion(0, 0, 1, 0);

            doneGO.transform.position = donePosition + new Vector3(0, 255, 0);
            doneGO.transform.rotation = new Quaternion(0, 0, 1, 0);

            // Button placement mirrors the near-side branch: player one's button now sits above
            // centre and flipped, and player two's below centre and upright.
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "left")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(-410 * strikeButtonDirection, 225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 1, 0);

            }
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "right")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(410 * strikeButtonDirection, 225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 1, 0);

            }
            if (StrikeSelectionPanelScript.player1_StrikeDirection == "default")
            {
                readyToStrikePlayer_1.transform.localPosition = new Vector3(410 * strikeButtonDirection, 225, 0);
                readyToStrikePlayer_1.transform.localRotation = new Quaternion(0, 0, 1, 0);

            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "left")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "right")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(-410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
            if (StrikeSelectionPanelScript.player2_StrikeDirection == "default")
            {
                readyToStrikePlayer_2.transform.localPosition = new Vector3(-410 * strikeButtonDirection, -225, 0);
                readyToStrikePlayer_2.transform.localRotation = new Quaternion(0, 0, 0, 1);

            }
        }

        // Captures the queen, white and black reference transforms that penalty and due coins are
        // later moved to.
        carromCentre = queenGO.transform.localPosition;
        queenPosRef = queenGO.transform.localPosition;
        whitePosRef = whiteRef.transform.localPosition;
        blackPosRef = blackRef.transform.localPosition;
        coinRotationValue = whiteRef.transform.localRotation;
        blackRefCoinRotation = blackRef.transform.localRotation;
        queenBelong = null;
        coinsPockettedList.Clear();

        coinsInHoleCount = 0;
        pockettedCount = 0;
        dueCountIndex = 0;

        // Between shots the striker is a gravity-free trigger, so it can be slid into place
        // without pushing coins.
        player1.GetComponent<MeshCollider>().isTrigger = true;
        player1.GetComponent<Rigidbody>().useGravity = false;

        isPlayer1_TurnProgress = true;
        isPlayer2_TurnProgress = false;

        // Caps the frame rate at 60 frames per second.
        Application.targetFrameRate = 60;

        isCoinTouching_OtherCoins_BoardCircle = false;

        player1Points = 0; player2Points = 0;
        // Captured so the exit handlers can restore the striker's colour after alignment made it
        // transparent.
        strikerColor = player1.GetComponent<Renderer>().material.color;

        isCoinBeingPlaced = false;
        isCoinPlacementPossible = false;
        coinPlacementName = "none";
        numberOfCoinsToBePlaced = 0;
        whiteDueCount = 0;
        blackDueCount = 0;
        player1LastScore = 0;
        player2LastScore = 0;
        carromCentrePosition = queenGO.transform.position;
        strikerInitialRotation = player1.transform.rotation;
        isCoinRotate = false;
        readyToStrikeText_player1.SetActive(false); readyToStrikeText_player2.SetActive(false);

        isStrikerTouchingPlayerCoinsBetweenLines = false;
        isStrikerTouchingSideCoins = false;
        strikerAlignmentPlayer_1.SetActive(false);
        readyToStrikePlayer_1.SetActive(false);
        strikerAlignmentPlayer_2.SetActive(false);
        readyToStrikePlayer_2.SetActive(false);
        isCarromGameStarted = false;
        coinSetsScreen.SetActive(true);
        // Both gesture cameras get the same layer mask at Start, and again when a board is won.
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = 64;
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = 64;

        currentPlayerName = "player1";
        playerWinByPoints = 0;
        boardWinScreen.SetActive(false);
        isBoardWin = false;
        whoGotQueen = "none";
        whoWonBoard = "none";
        coinsInitialRotation = coinGO.transform.rotation;
        wrongCoinMessageGO.SetActive(false);
        isWrongCoin = false;
        whiteHeightIndex = 0;
        blackHeightIndex = 0;
        isStrikerFoul = false;
        isQueenPockettedSuccessfully = false;
        queenStartPos = queenGO.transform.position;
        isQueenRequireBlackCoin = false;
        isQueenRequireWhiteCoin = false;
        isQueenRequireCommonCoin = false;
        player1PreviousScore = 0;
        player2PreviousScore = 0;
        playerFoulScreen.SetActive(false);
        // Locks the screen to landscape.
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        player1PockettedScore = 0;
        player2PockettedScore = 0;

        isNewTurnStarted = false;
        isWhitePocketted = false;
        isBlackPocketted = false;
        isQueenPocketted = false;

        playerTurn = 0;
        // Gravity is set stronger than Unity's default of -9.81.
        Physics.gravity = new Vector3(0f, -18f, 0);

        direction = 1;

        rb = player1.GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Consumes the end signal from GameUIScript by clearing it, so the "Ended" status is
        // applied only once per signal.
        if (GameUIScript.isGameEnded)
        {
            gameStatusFlag = "Ended";
            isGameEnded = true;
            GameUIScript.isGameEnded = false;
        }

        // Keeps the striker from moving past a local z of 0.089 by snapping it back to 0.0691. For
        // example, 0.1 becomes 0.0691.
        if (player1.transform.localPosition.z > 0.089f)
        {
            player1.transform.localPosition = new Vector3(player1.transform.localPosition.x, player1.transform.localPosition.y, 0.0691f);
        }


        // Any listed coin above a local height of 2.5 is pulled back to 2.487, which stops it from
        // rising off the board.
        for (int i = 0; i < coinList.Count; i++)
        {
            if(coinList[i].transform.localPosition.y > 2.5f)
            {
                coinList[i].transform.localPosition = new Vector3(coinList[i].transform.localPosition.x, 2.487f, coinList[i].transform.localPosition.z);
            }
           
        }

        // The due counters go to whichever pair of labels matches the seating. Mirrored seating
        // puts the black count on player one's label.
        if (playerDirection == 1)
        {

            player1DueCountLabel.text = whiteDueCount.ToString();
            player2DueCountLabel.text = blackDueCount.ToString();
            player1DueCountLabelAsCameraII.enabled = false;
            player2DueCountLabelAsCameraI.enabled = false;
        }
        else
        {
            player1DueCountLabel.enabled =false;
            player2DueCountLabel.enabled = false;
            player1DueCountLabelAsCameraII.text = blackDueCount.ToString();
            player2DueCountLabelAsCameraI.text = whiteDueCount.ToString();
        }
        // Scores a board once. The margin is the score difference, plus 5 for the queen holder
        // when not in match play, plus the loser's unpaid dues. For example, with player one at 9,
        // player two at 6, the queen with player one, and a black due of 1, the margin is 3+5+1 =
        // 9.
        if (isBoardWin && isGameOver == false)
        {
            gameStatusFlag = "Finish";
            if (player1PockettedScore > player2PockettedScore)
            {
                playerWinByPoints = player1PockettedScore - player2PockettedScore;
                if (whoGotQueen == "player1")
                {
                    whoWonBoard = "player1";
                    if (!UIGameplayModes.isMatchGameplay)
                    playerWinByPoints += 5;
                    // Unpaid black dues belong to the trailing side and add to player one's
                    // margin.
                    playerWinByPoints += blackDueCount;
                }
                else if (whoGotQueen == "player2")
                {
                    // If the opponent holds the queen, the leader still wins the board but gets no
                    // queen bonus.
                    whoWonBoard = "player1";
                    playerWinByPoints += blackDueCount;
                }
                else
                {
                    // When no one holds the queen, the winner comes from playerTurn rather than
                    // the score: 0 names player two and 1 names player one. Both cases add the
                    // bonus outside match play and the white dues.
                    switch (playerTurn)
                    {
                        case 0:
                            whoWonBoard = "player2";
                            if (!UIGameplayModes.isMatchGameplay)
                                playerWinByPoints += 5;
                            playerWinByPoints += whiteDueCount;
                            break;
                        case 1:
                            whoWonBoard = "player1";
                            if (!UIGameplayModes.isMatchGameplay)
                                playerWinByPoints += 5;
                            playerWinByPoints += whiteDueCount;
                            break;
                    }
                }
            }
            else if (player2PockettedScore > player1PockettedScore)
            {
                // Mirror of the player-one branch. The margin is player two's lead, and white dues
                // are added.
                playerWinByPoints = player2PockettedScore - player1PockettedScore;
                if (whoGotQueen == "player2")
                {
                    whoWonBoard = "player2";
                    if (!UIGameplayModes.isMatchGameplay)
                        playerWinByPoints += 5;
                    playerWinByPoints += whiteDueCount;
                }
                else if (whoGotQueen == "player1")
                {
                    whoWonBoard = "player2";
                    playerWinByPoints += whiteDueCount;
                }
                else
                {
                    // As above, playerTurn rather than the score names the winner here: 0 gives
                    // player two and 1 gives player one.
                    switch (playerTurn)
                    {
                        case 0:
                            whoWonBoard = "player2";
                            if (!UIGameplayModes.isMatchGameplay)
                                playerWinByPoints += 5;
                            playerWinByPoints += blackDueCount;
                            break;
                        case 1:
                            whoWonBoard = "player1";
                            if (!UIGameplayModes.isMatchGameplay)
                                playerWinByPoints += 5;
                            playerWinByPoints += blackDueCount;
                            break;
                    }
                }
            }
            else if (player2PockettedScore == player1PockettedScore)
            {
                // On equal scores the margin starts from whatever value the field already holds.
                // playerTurn picks the winner, and the bonus and the dues are added on top.
                if (playerTurn == 0)
                {
                    whoWonBoard = "player2";
                    if (!UIGameplayModes.isMatchGameplay)
                        playerWinByPoints += 5;
                    playerWinByPoints += whiteDueCount;
                }
                else
                {
                    whoWonBoard = "player1";
                    if (!UIGameplayModes.isMatchGameplay)
                        playerWinByPoints += 5;
                    playerWinByPoints += blackDueCount;
                }
            }
            // The win screen is shown only outside three-board mode and outside match play. The
            // winner's display name comes from the strike selection panel.
            if (!UIGameplayModes.isThreeBoard)
            {
                if (!UIGameplayModes.isMatchGameplay)
                {
                    boardWinScreen.SetActive(true);
                    singleBoardWinner = whoWonBoard == "player1" ? StrikeSelectionPanelScript.player1_Name_String : StrikeSelectionPanelScript.player2_Name_String;
                    switch (whoWonBoard)
                    {
                        case "player1":
                            winMessageLabel.text = singleBoardWinner + " has won the board";
                            gameStatusFlag = "Finish";
                            break;
                        case "player2":
                            winMessageLabel.text = singleBoardWinner + " has won the board";
                            gameStatusFlag = "Finish";
                            break;
                    }
                }
            }
            firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = 64;
            secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = 64;

            
            // Clearing isBoardWin and setting isGameOver keeps this block from running on later
            // frames.
            isBoardWin = false;
            isGameOver = true;


        }

        // Evaluates a shot only when the striker is fully still and no turn has been set up yet.
        // The nested checks then require each of coins 0 to 18 to be moving at 0.002 or less.
        if (rb.velocity == Vector3.zero && !isNewTurnStarted)
        {
            if (coinsCollection[0].velocity.magnitude <= 0.002f)
            {
                if (coinsCollection[1].velocity.magnitude <= 0.002f)
                {
                    if (coinsCollection[2].velocity.magnitude <= 0.002f)
                    {
                        if (coinsCollection[3].velocity.magnitude <= 0.002f)
                        {
                            if (coinsCollection[4].velocity.magnitude <= 0.002f)
                            {
                                if (coinsCollection[5].velocity.magnitude <= 0.002f)
                                {
                                    if (coinsCollection[6].velocity.magnitude <= 0.002f)
                                    {
                                        if (coinsCollection[7].velocity.magnitude <= 0.002f)
                                        {
                                            if (coinsCollection[8].velocity.magnitude <= 0.002f)
                                            {
                                                if (coinsCollection[9].velocity.magnitude <= 0.002f)
                                                {
                                                    if (coinsCollection[10].velocity.magnitude <= 0.002f)
                                                    {
                                                        if (coinsCollection[11].velocity.magnitude <= 0.002f)
                                                        {
                                                            if (coinsCollection[12].velocity.magnitude <= 0.002f)
                                                            {
                                                                if (coinsCollection[13].velocity.magnitude <= 0.002f)
                                                                {
                                                                    if (coinsCollection[14].velocity.magnitude <= 0.002f)
                                                                    {
                                                                        if (coinsCollection[15].velocity.magnitude <= 0.002f)
                                                                        {
                                                                            if (coinsCollection[16].velocity.magnitude <= 0.002f)
                                                                            {
                                                                                if (coinsCollection[17].velocity.magnitude <= 0.002f)
                                                                                {
                                                                                    if (coinsCollection[18].velocity.magnitude <= 0.002f)
                                                                                    {

                                                                                        // Counts own-colour coins pocketed in this shot.
                                                                                        // FoulRoutine needs these counts, so they must be
                                                                                        // taken before it starts.
                                                                                        for (int i = 0; i < coinsPockettedList.Count; i++)
                                                                                        {
                                                                                            if (coinsPockettedList[i] == "white")
                                                                                            {
                                                                                                whiteCoinsInTurn++;
                                                                                            }
                                                                                            if (coinsPockettedList[i] == "black")
                                                                                            {
                                                                                                blackCoinsInTurn++;
                                                                                            }

                                                                                        }
                                                                                        // FoulRoutine's taking-back loop runs right here
                                                                                        // inside StartCoroutine, so a foul that empties a
                                                                                        // stack leaves dues for the payback step below.
                                                                                        if (isStrikerFoul)
                                                                                        {
                                                                                            StartCoroutine("FoulRoutine");
                                                                                        }

                                                                                        // Pays off white dues one coin at a time while the
                                                                                        // stack has coins. For example, a due of 2 with 1
                                                                                        // coin in the stack returns 1 coin and leaves a due
                                                                                        // of 1 for a later shot.
                                                                                        if (whiteDueCount > 0)
                                                                                        {
                                                                                            for (int i = 0; whiteDueCount > 0 && whiteCoinsStack.Count > 0; i++)
                                                                                            {
                                                                                                SoundManager.foulAudioSource.Play();
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localRotation = coinRotationValue;
                                                                                                // Paid-back coins go to the queen's reference
                                                                                                // position. Gravity is turned off and their collider
                                                                                                // becomes a trigger so they can be dragged without
                                                                                                // hitting other coins.
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.localPosition = queenPosRef;
                                                                                                numberOfCoinsToBePlaced++;
                                                                                                whiteDueCount--;
                                                                                                player1PockettedScore--;
                                                                                                isCoinBeingPlaced = true;
                                                                                                coinPlacementName += whiteCoinsStack[whiteCoinsStack.Count - 1].name;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<Rigidbody>().useGravity = false;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<MeshCollider>().isTrigger = true;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true);
                                                                                                whiteCoinsStack[whiteCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true);
                                                                                                // The coin is removed only after all the steps
                                                                                                // above, so the next pass works on the coin below
                                                                                                // it.
                                                                                                whiteCoinsStack.RemoveAt(whiteCoinsStack.Count - 1);
                                                                                                whiteHeightIndex -= 0.5f;
                                                                                            }
                                                                                        }
                                                                                        // Same payback for black dues, using the black stack
                                                                                        // and player two's score.
                                                                                        if (blackDueCount > 0)
                                                                                        {
                                                                                            for (int i = 0; blackDueCount > 0 && blackCoinsStack.Count > 0; i++)
                                                                                            {
                                                                                                SoundManager.foulAudioSource.Play();
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().isKinematic = true;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.localRotation = coinRotationValue;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.localPosition = queenPosRef;
                                                                                                numberOfCoinsToBePlaced++;
                                                                                                blackDueCount--;
                                                                                                player2PockettedScore--;
                                                                                                isCoinBeingPlaced = true;
                                                                                                coinPlacementName += blackCoinsStack[blackCoinsStack.Count - 1];
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<Rigidbody>().useGravity = false;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<MeshCollider>().isTrigger = true;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].GetComponent<CoinDragScript>().enabled = true;
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(0).gameObject.SetActive(true);
                                                                                                blackCoinsStack[blackCoinsStack.Count - 1].transform.GetChild(1).gameObject.SetActive(true);
                                                                                                blackCoinsStack.RemoveAt(blackCoinsStack.Count - 1);
                                                                                                blackHeightIndex -= 0.5f;
                                                                                            }
                                                                                        }
                                                                                        // Decides who shoots next. If player one was
                                                                                        // shooting and the game has started, pocketing a
                                                                                        // white coin keeps the turn. A lone red also keeps
                                                                                        // the turn but requires a white coin to follow it. A
                                                                                        // score of 9 or more for player two keeps the turn
                                                                                        // too. Otherwise the turn passes to player two.
                                                                                        if (!isBoardWin)
                                                                                        {
                                                                                            if (playerTurn == 0 && isCarromGameStarted)
                                                                                            {
                                                                                                if (coinsPockettedList.Contains("white"))
                                                                                                {
                                                                                                    playerTurn = 0;
                                                                                                    // The queen counts for player one only when a red
                                                                                                    // and a white fall in the same shot, with no foul,
                                                                                                    // while a white cover is still required.
                                                                                                    if (coinsPockettedList.Contains("red") && !coinsPockettedList.Contains("foul") && isQueenRequireWhiteCoin)
                                                                                                    {
                                                                                                        whoGotQueen = "player1";
                                                                                                        isQueenRequireWhiteCoin = false;
                                                                                                        isQueenRequireCommonCoin = false;
                                                                                                    }
                                                                                                    // Any white pocketed without a foul clears the
                                                                                                    // pending cover requirement.
                                                                                                    if (isQueenRequireWhiteCoin && !coinsPockettedList.Contains("foul"))
                                                                                                    {
                                                                                                        isQueenRequireWhiteCoin = false;
                                                                                                        isQueenRequireCommonCoin = false;
                                                                                                    }
                                                                                                }
                                                                                                else if (coinsPockettedList.Contains("red"))
                                                                                                {
                                                                                                    // The red went in without a white. Player one is
                                                                                                    // recorded as holding the queen and now owes a white
                                                                                                    // cover, which both flags track.
                                                                                                    playerTurn = 0;
                                                                                                    whoGotQueen = "player1";
                                                                                                    isQueenRequireWhiteCoin = true;
                                                                                                    isQueenRequireCommonCoin = true;

                                                                                                }
                                                                                                else if (player2PockettedScore >= 9)
                                                                                                {
                                                                                                    playerTurn = 0;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    playerTurn = 1;
                                                                                                }



                                                                                            }
                                                                                            else if (coinsPockettedList.Contains("black"))
                                                                                            {
                                                                                                playerTurn = 1;
                                                                                                if (coinsPockettedList.Contains("red") && !coinsPockettedList.Contains("foul") && isQueenRequireBlackCoin)
                                                                                                {
                                                                                                    whoGotQueen = "player2";
                                                                                                    isQueenRequireBlackCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }
                                                                                                if (isQueenRequireBlackCoin && !coinsPockettedList.Contains("foul"))
                                                                                                {
                                                                                                    isQueenRequireBlackCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }
                                                                                            }
                                                                                            else if (coinsPockettedList.Contains("red"))
                                                                                            {
                                                                                                playerTurn = 1;
                                                                                                whoGotQueen = "player2";
                                                                                                isQueenRequireBlackCoin = true;
                                                                                                isQueenRequireCommonCoin = true;
                                                                                            }
                                                                                            else if (player1PockettedScore >= 9)
                                                                                            {
                                                                                                playerTurn = 1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                playerTurn = 0;
                                                                                            }
                                                                                            // Either side reaching 9 pocketed coins raises
                                                                                            // isBoardWin, which suppresses the turn setup below
                                                                                            // and triggers scoring in the next frame.
                                                                                            if (player1PockettedScore >= 9 || player2PockettedScore >= 9)
                                                                                            {
                                                                                                if (!isGameOver)
                                                                                                    isBoardWin = true;
                                                                                            }
                                                                                            // Sets up player one's turn: the striker becomes a
                                                                                            // gravity-free kinematic trigger with its starting
                                                                                            // rotation and its power bars emptied.
                                                                                            // isNewTurnStarted then stops this block from
                                                                                            // running again until a shot is fired.
                                                                                            if (playerTurn == 0 && isCarromGameStarted && !isBoardWin)
                                                                                            {
                                                                                                player1.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                player1.GetComponent<Rigidbody>().useGravity = false;
                                                                                                player1LastScore = player1PockettedScore;

                                                                                                player1.transform.rotation = strikerInitialRotation;
                                                                                                readyToStrikeText_player1.SetActive(false);
                                                                                                rb.isKinematic = true;
                                                                                                isNewTurnStarted = true;
                                                                                                isStrikerAlignment = true;
                                                                                                isReadyToStrike = false;

                                                                                                progressBarImage.fillAmount = 0;
                                                                                                progressBarImage_player2.fillAmount = 0;

                                                                                                readyToStrikePlayer_1.SetActive(true);
                                                                                                strikerAlignmentPlayer_2.SetActive(false); readyToStrikePlayer_2.SetActive(false);

                                                                                                rb.isKinematic = true;

                                                                                                currentPlayerName = "player1";
                                                                                                // The camera facing player one's seat is enabled.
                                                                                                // Which camera that is depends on the seating.
                                                                                                if (playerDirection == 1)
                                                                                                {
                                                                                                    player1Camera.SetActive(true);
                                                                                                    player2Camera.SetActive(false);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    player1Camera.SetActive(false);
                                                                                                    player2Camera.SetActive(true);
                                                                                                }
                                                                                                // This object is moved to player one's starting
                                                                                                // spot.
                                                                                                transform.position = player1InitialPos;
                                                                                                // If player two still owes a black cover when the
                                                                                                // turn passes to player one, the queen is sent back
                                                                                                // to its start to be placed again. The two score
                                                                                                // conditions cover every case, so this happens
                                                                                                // whenever the black-cover flag is still set.
                                                                                                if (player2PockettedScore == player2PreviousScore && isQueenRequireBlackCoin)
                                                                                                {
                                                                                                    blackQueen = false;
                                                                                                    queenBelong = null;
                                                                                                    queenGO.transform.position = queenStartPos;

                                                                                                    isQueenBeingPlaced = true;
                                                                                                    queenGO.transform.GetChild(0).gameObject.SetActive(true);
                                                                                                    queenGO.transform.GetChild(1).gameObject.SetActive(true);
                                                                                                    queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().useGravity = false;
                                                                                                    queenGO.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().isKinematic = true;
                                                                                                    queenGO.transform.localRotation = coinRotationValue;
                                                                                                    isQueenRequireBlackCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }
                                                                                                if (player2PockettedScore != player2PreviousScore && isQueenRequireBlackCoin)
                                                                                                {
                                                                                                    blackQueen = false;
                                                                                                    queenBelong = null;
                                                                                                    queenGO.transform.position = queenStartPos;

                                                                                                    isQueenBeingPlaced = true;
                                                                                                    queenGO.transform.GetChild(0).gameObject.SetActive(true);
                                                                                                    queenGO.transform.GetChild(1).gameObject.SetActive(true);
                                                                                                    queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().useGravity = false;
                                                                                                    queenGO.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().isKinematic = true;
                                                                                                    queenGO.transform.localRotation = coinRotationValue;
                                                                                                    isQueenRequireBlackCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }
                                                                                            }
                                                                                            // Sets up player two's turn the same way, using
                                                                                            // player two's ready button, camera and starting
                                                                                            // spot.
                                                                                            if (playerTurn == 1 && isCarromGameStarted && !isBoardWin)
                                                                                            {
                                                                                                player1.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                player1.GetComponent<Rigidbody>().useGravity = false;
                                                                                                player2LastScore = player2PockettedScore;

                                                                                                player1.transform.rotation = strikerInitialRotation;
                                                                                                readyToStrikeText_player2.SetActive(false);

                                                                                                rb.isKinematic = true;
                                                                                                isNewTurnStarted = true;
                                                                                                isStrikerAlignment = true;
                                                                                                isReadyToStrike = false;

                                                                                                progressBarImage.fillAmount = 0;
                                                                                                progressBarImage_player2.fillAmount = 0;
                                                                                                strikerAlignmentPlayer_1.SetActive(false); readyToStrikePlayer_1.SetActive(false);
                                                                                                readyToStrikePlayer_2.SetActive(true);

                                                                                                rb.isKinematic = true;

                                                                                                currentPlayerName = "player2";
                                                                                                if (playerDirection == 1)
                                                                                                {
                                                                                                    player1Camera.SetActive(false);
                                                                                                    player2Camera.SetActive(true);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    player1Camera.SetActive(true);
                                                                                                    player2Camera.SetActive(false);
                                                                                                }
                                                                                                transform.position = player2InitialPos;
                                                                                                // If player one still owes a white cover when the
                                                                                                // turn passes to player two, the queen is returned
                                                                                                // and made draggable in the same way.
                                                                                                if (player1PockettedScore == player1PreviousScore && isQueenRequireWhiteCoin)
                                                                                                {
                                                                                                    whiteQueen = false;
                                                                                                    queenBelong = null;
                                                                                                    queenGO.transform.position = queenStartPos;
                                                                                                    isQueenBeingPlaced = true;
                                                                                                    queenGO.transform.GetChild(0).gameObject.SetActive(true);
                                                                                                    queenGO.transform.GetChild(1).gameObject.SetActive(true);
                                                                                                    queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().useGravity = false;
                                                                                                    queenGO.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().isKinematic = true;
                                                                                                    queenGO.transform.localRotation = coinRotationValue;
                                                                                                    isQueenRequireWhiteCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }
                                                                                                if (player1PockettedScore != player1PreviousScore && isQueenRequireWhiteCoin)
                                                                                                {
                                                                                                    whiteQueen = false;
                                                                                                    queenBelong = null;
                                                                                                    queenGO.transform.position = queenStartPos;
                                                                                                    isQueenBeingPlaced = true;
                                                                                                    queenGO.transform.GetChild(0).gameObject.SetActive(true);
                                                                                                    queenGO.transform.GetChild(1).gameObject.SetActive(true);
                                                                                                    queenGO.GetComponent<QueenCoinDragScript>().enabled = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().useGravity = false;
                                                                                                    queenGO.GetComponent<MeshCollider>().isTrigger = true;
                                                                                                    queenGO.GetComponent<Rigidbody>().isKinematic = true;
                                                                                                    queenGO.transform.localRotation = coinRotationValue;
                                                                                                    isQueenRequireWhiteCoin = false;
                                                                                                    isQueenRequireCommonCoin = false;
                                                                                                }

                                                                                            }

                                                                                            // Clearing the per-shot counts and the shot log here
                                                                                            // means the next shot starts empty. When a board win
                                                                                            // is pending, they are left as they are.
                                                                                            whiteCoinsInTurn = 0;
                                                                                            blackCoinsInTurn = 0;
                                                                                            coinsPockettedList.Clear();

                                                                                        }
                                                                                        Debug.Log("Is Queen Require Common Coin:" + isQueenRequireCommonCoin);

                                                                                    }


                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Subscribes the press, release and drag handlers. The same object must carry PressGesture,
    /// ReleaseGesture and TransformGesture components, and OnDisable removes exactly the same three
    /// subscriptions.
    /// </summary>
    void OnEnable()
    {
        GetComponent<PressGesture>().Pressed += OnPressed;
        GetComponent<ReleaseGesture>().Released += OnReleased;
        GetComponent<TransformGesture>().Transformed += OnDrag;
    }
    void OnDisable()
    {
        GetComponent<PressGesture>().Pressed -= OnPressed;
        GetComponent<ReleaseGesture>().Released -= OnReleased;
        GetComponent<TransformGesture>().Transformed -= OnDrag;
    }
    /// <summary>
    /// Works out strength the same way as OnDrag from a flick's screen position, except that the
    /// cap here is 35.
    /// </summary>
    void OnFlicked(object sender, System.EventArgs e)
    {
        FlickGesture gesture = sender as FlickGesture;
        if (isReadyToStrike && isCoinBeingPlaced == false)
        {
            secondTouchPosition = new Vector3(gesture.ScreenPosition.x * direction, gesture.ScreenPosition.y * direction, gesture.ScreenPosition.y * direction);
            currentTouchMovement = new Vector3(secondTouchPosition.x - firstTouchPosition.x, secondTouchPosition.y - firstTouchPosition.y, 
                secondTouchPosition.y - firstTouchPosition.y);
            force = currentTouchMovement.magnitude * 0.1f;
            force = Mathf.Clamp(force, 0, 35);
            progressBarImage.fillAmount = force / 30;
            progressBarImage_player2.fillAmount = force / 30;
        }
    }

    /// <summary>
    /// Sets shot strength to one tenth of the drag vector's length, capped at 30, and shows it as a
    /// fraction of 30 on both power bars. For example, moving 100 units up gives (0,100,100), about
    /// 141.4 long, so strength is about 14.1 and the bars show 0.47.
    /// </summary>
    void OnDrag(object sender, System.EventArgs e)
    {
        // The striker turns green on any drag, even when no strength is being built.
        GetComponent<Renderer>().material.color = Color.green;
        TransformGesture gesture = sender as TransformGesture;
        if (isReadyToStrike && isCoinBeingPlaced == false)
        {
            secondTouchPosition = new Vector3(gesture.ScreenPosition.x*direction, gesture.ScreenPosition.y * direction, gesture.ScreenPosition.y * direction);
            currentTouchMovement = new Vector3(secondTouchPosition.x - firstTouchPosition.x, secondTouchPosition.y - firstTouchPosition.y, 
                secondTouchPosition.y - firstTouchPosition.y);
            force = currentTouchMovement.magnitude* 0.1f;
            force = Mathf.Clamp(force, 0, 30);
            progressBarImage.fillAmount = force / 30;
            progressBarImage_player2.fillAmount = force / 30;
        }
    }

    /// <summary>
    /// Applies the gesture's pinned transform directly to this object.
    /// </summary>
    void OnRotate(object sender, System.EventArgs e)
    {
        PinnedTransformGesture gesture = sender as PinnedTransformGesture;
        gesture.ApplyTransform(transform);
    }

    /// <summary>
    /// Only when the striker is stationary does a press turn it cyan, make it a kinematic,
    /// gravity-free trigger and, if a shot is ready, reset the strength to 0.
    /// </summary>
    void OnPressed(object sender, System.EventArgs e)
    {
        if (rb.velocity == Vector3.zero)
        {

            GetComponent<Renderer>().material.color = Color.cyan;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<MeshCollider>().isTrigger = true;
            GetComponent<Rigidbody>().isKinematic = true;
            if (isReadyToStrike)
                force = 0;
        }
    }
    /// <summary>
    /// Fires the striker if a shot is ready and no coin is being placed. Otherwise, if the striker
    /// is still, the current player's ready button is shown again.
    /// </summary>
    void OnReleased(object sender, System.EventArgs e)
    {
        childStrikerGO.SetActive(false);
        GetComponent<Renderer>().material.color = Color.white;
        if (isReadyToStrike && isCoinBeingPlaced == false)
        {
            // Turns physics back on for the striker: it becomes dynamic, uses gravity and has a
            // solid collider.
            player1.GetComponent<Rigidbody>().isKinematic = false;
            player1.GetComponent<Rigidbody>().useGravity = true;
            player1.GetComponent<MeshCollider>().isTrigger = false;
            // When the striker is already moving, clearing isNewTurnStarted reopens the settle
            // check in Update, and "null" is logged as the shot's first entry.
            if (player1.GetComponent<Rigidbody>().velocity.magnitude > 0)
            {
                isNewTurnStarted = false;
                coinsPockettedList.Add("null");

            }
            isReadyToStrike = false;



        }
        else if(rb.velocity == Vector3.zero)
        {
            isReadyToStrike = false;
            if (playerTurn == 0)
            {
                readyToStrikePlayer_1.SetActive(true);
                readyToStrikePlayer_2.SetActive(false);
            }
            else
            {
                readyToStrikePlayer_1.SetActive(false);
                readyToStrikePlayer_2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Records the start point of a drag for the strength calculation, using the same direction
    /// sign and the same y-into-z copy as OnDrag. With several touches, the last one in the list is
    /// kept.
    /// </summary>
    void OnTouchesBegan(List<TouchPoint> touches)
    {
        if (isReadyToStrike)
        {
            force = 0;
            foreach (var touch in touches)
            {
                firstTouchPosition = new Vector3(touch.Position.x * direction, touch.Position.y * direction, touch.Position.y * direction);
            }

        }

    }
}
