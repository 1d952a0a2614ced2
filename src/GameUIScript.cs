/*
 * Holds the button handlers and turn prompts of the game screen, driving shared state in
 * StandardTouchScript and StrikeSelectionPanelScript. Start orients each player's messages for the
 * board direction and hides every prompt and button. Coin-set choices (yesRotate, noRotate, done)
 * start play with playerTurn = 1. Each turn, readyToStrike checks where the striker sits and
 * either arms it or shows a 1.5-second warning. Dialog and navigation buttons set the TouchScript
 * camera layer masks, restore timeScale and load scenes by index or name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Layers;

public class GameUIScript : MonoBehaviour
{
    /// <summary>
    /// Cleared in Start and set only by yesButton, so it holds true only while leaving through the
    /// confirmation dialog.
    /// </summary>
    public static bool isGameEnded;
    public GameObject coinCollectionGO;
    public GameObject childStrikerGO;
    public GameObject playerCannotStrikeScreen_player1;
    public GameObject playerCannotStrikeScreen_player2;
    public GameObject StrikerGO;
    public GameObject confirmationScreenGO;
    public GameObject firstPlayerCamera;
    public GameObject secondPlayerCamera;
    public GameObject coinSetsScreen;
    public BoxCollider coinCollectionCollider;
    public GameObject doneButtonGO;
    public GameObject strikerAlignmentButtonGO;
    public GameObject readyToStrikeButtonGO;
    public GameObject yellowArrow;
    public GameObject redArrow;
    public GameObject greenArrow;

    public GameObject strikerPlacementMessagePlayer1GO;
    public GameObject strikerPlacementMessagePlayer2GO;
    public GameObject strikerAlignmentText_player1;
    public GameObject readyToStrikeText_player1;
    public GameObject strikerAlignmentText_player2;
    public GameObject readyToStrikeText_player2;

    // Use this for initialization
    void Start()
    {
        // (0,0,0,1) is the identity rotation and (0,0,1,0) is 180° about Z. When playerDirection
        // is 1, player 1's texts read upright and player 2's are flipped. Any other value swaps
        // them.
        if (StandardTouchScript.playerDirection == 1)
        {
            strikerPlacementMessagePlayer1GO.transform.rotation = new Quaternion(0, 0, 0, 1);
            playerCannotStrikeScreen_player1.transform.rotation = new Quaternion(0, 0, 0, 1);
            strikerPlacementMessagePlayer2GO.transform.rotation = new Quaternion(0, 0, 1, 0);
            playerCannotStrikeScreen_player2.transform.rotation = new Quaternion(0, 0, 1, 0);
        }
        else
        {
            strikerPlacementMessagePlayer1GO.transform.rotation = new Quaternion(0, 0, 1, 0);
            playerCannotStrikeScreen_player1.transform.rotation = new Quaternion(0, 0, 1, 0);
            strikerPlacementMessagePlayer2GO.transform.rotation = new Quaternion(0, 0, 0, 1);
            playerCannotStrikeScreen_player2.transform.rotation = new Quaternion(0, 0, 0, 1);
        }
        // Every prompt and action button starts hidden. The coin-set choice handlers later reveal
        // the done or ready-to-strike buttons.
        isGameEnded = false;
        playerCannotStrikeScreen_player1.SetActive(false);
        playerCannotStrikeScreen_player2.SetActive(false);
        strikerPlacementMessagePlayer1GO.SetActive(false);
        strikerPlacementMessagePlayer2GO.SetActive(false);
        strikerAlignmentText_player1.SetActive(false);
        readyToStrikeText_player1.SetActive(false);
        strikerAlignmentText_player2.SetActive(false);
        readyToStrikeText_player2.SetActive(false);
        redArrow.SetActive(false);

        doneButtonGO.SetActive(false);
        strikerAlignmentButtonGO.SetActive(false);
        readyToStrikeButtonGO.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Loads the scene at build index 0 and discards all state that is not static.
    /// </summary>
    public void reset()
    {

        SoundManager.buttonAudioSource.Play();
        Application.LoadLevel(0);
    }


    public void exitButton()
    {
        SoundManager.buttonAudioSource.Play();

        // 1 << 6 is mask value 64, so touches are taken only from layer 6 while the confirmation
        // screen is up. The other handlers restore 1 << 0, layer 0 alone.
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 6 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 6 };
        confirmationScreenGO.SetActive(true);
    }


    /// <summary>
    /// After 1.5 seconds it hides both placement messages and shows the ready-to-strike text of the
    /// player whose turn it is (turn 0 is player 1).
    /// </summary>
    IEnumerator StrikerMessageRoutine()
    {
        yield return new WaitForSeconds(1.5f);
        if (StandardTouchScript.playerTurn == 0)
        {
            strikerPlacementMessagePlayer1GO.SetActive(false);
            strikerPlacementMessagePlayer2GO.SetActive(false);
            readyToStrikeText_player1.SetActive(true);
        }
        else
        {
            strikerPlacementMessagePlayer1GO.SetActive(false);
            strikerPlacementMessagePlayer2GO.SetActive(false);
            readyToStrikeText_player2.SetActive(true);
        }
    }

    /// <summary>
    /// Does the same as StrikerMessageRoutine for the cannot-strike screens.
    /// </summary>
    IEnumerator PlayerCannotStrikeRoutine()
    {
        yield return new WaitForSeconds(1.5f);
        if (StandardTouchScript.playerTurn == 0)
        {
            playerCannotStrikeScreen_player1.SetActive(false);
            playerCannotStrikeScreen_player2.SetActive(false);
            readyToStrikeText_player1.SetActive(true);
        }
        else
        {
            playerCannotStrikeScreen_player1.SetActive(false);
            playerCannotStrikeScreen_player2.SetActive(false);
            readyToStrikeText_player2.SetActive(true);
        }
    }

    /// <summary>
    /// Makes the striker kinematic so it can be moved by hand, and puts the turn into the alignment
    /// state.
    /// </summary>
    public void strikerAlignment()
    {

        StrikerGO.GetComponent<Rigidbody>().isKinematic = true;
        StandardTouchScript.isNewTurnStarted = true;
        StandardTouchScript.isStrikerAlignment = true;
        StandardTouchScript.isReadyToStrike = false;

        if (StandardTouchScript.playerTurn == 0)
        {
            strikerAlignmentText_player1.SetActive(true);
            readyToStrikeText_player1.SetActive(false);
        }
        else
        {
            strikerAlignmentText_player2.SetActive(true);
            readyToStrikeText_player2.SetActive(false);
        }

    }


    public void readyToStrike()
    {
        SoundManager.buttonAudioSource.Play();
        // Does nothing while coins are still being placed. Only the click sound plays.
        if (!StandardTouchScript.isCoinBeingPlaced)
        {

            if (StandardTouchScript.playerTurn == 0)
            {
                strikerAlignmentText_player1.SetActive(false);
                readyToStrikeText_player1.SetActive(false);
            }
            else
            {
                strikerAlignmentText_player2.SetActive(false);
                readyToStrikeText_player2.SetActive(false);
            }

            // The side-coin check comes first. If the striker touches both kinds, the placement
            // message is shown, not the cannot-strike screen.
            if (StandardTouchScript.isStrikerTouchingSideCoins)
            {
                if (StandardTouchScript.playerTurn == 0)
                {
                    strikerPlacementMessagePlayer1GO.SetActive(true);
                    StartCoroutine("StrikerMessageRoutine");
                    // Hiding the child striker blocks the shot until the striker is moved and the
                    // button is pressed again.
                    childStrikerGO.SetActive(false);
                }
                else
                {
                    strikerPlacementMessagePlayer2GO.SetActive(true);
                    StartCoroutine("StrikerMessageRoutine");
                    childStrikerGO.SetActive(false);
                }

            }
            else if (StandardTouchScript.isStrikerTouchingPlayerCoinsBetweenLines)
            {
                // The striker touches the current player's coins between the lines, so the
                // cannot-strike screen is shown for 1.5 seconds.
                if (StandardTouchScript.playerTurn == 0)
                {
                    playerCannotStrikeScreen_player1.SetActive(true);
                    StartCoroutine("PlayerCannotStrikeRoutine");
                    childStrikerGO.SetActive(false);
                }
                else
                {
                    playerCannotStrikeScreen_player2.SetActive(true);
                    StartCoroutine("PlayerCannotStrikeRoutine");
                    childStrikerGO.SetActive(false);
                }

            }
            else
            {
                // With no conflict, the striker is handed back to physics as a solid body and the
                // child striker is shown so the shot can be dragged.
                StrikerGO.GetComponent<Rigidbody>().isKinematic = false;
                StrikerGO.GetComponent<MeshCollider>().isTrigger = false;
                StrikerGO.GetComponent<Rigidbody>().useGravity = true;
                StandardTouchScript.isReadyToStrike = true;
                StandardTouchScript.isStrikerAlignment = false;
                StandardTouchScript.isNewTurnStarted = true;
                childStrikerGO.SetActive(true);
            }

        }
    }




    public void playAgainButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Restores normal time in case a dialog had paused it, then reloads the current scene.
        Time.timeScale = 1;
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        Application.LoadLevel(Application.loadedLevel);
    }

    public void gameplayModeButton()
    {
        SoundManager.buttonAudioSource.Play();
        Time.timeScale = 1;
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        // The scene is loaded by name, so it must be in the build's scene list.
        Application.LoadLevel("Gameplay Modes");
    }

    public void yesButton()
    {
        // Marks the game as ended and resets currentLevel to 0 before returning to the mode menu.
        isGameEnded = true;
        SoundManager.buttonAudioSource.Play();
        Time.timeScale = 1;
        StandardTouchScript.currentLevel = 0;
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        Application.LoadLevel("Gameplay Modes");

    }

    public void noButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Closes the dialog, restores touch on layer 0 and shows the strike button again.
        readyToStrikeButtonGO.SetActive(true);
        Time.timeScale = 1;
        confirmationScreenGO.SetActive(false);
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
    }


    public void yesRotateCoinSetsButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Enters coin-rotation mode. The red arrow and done button stay up until doneButton ends
        // it.
        StandardTouchScript.isCoinRotate = true;
        redArrow.SetActive(true);
        doneButtonGO.SetActive(true);
        coinSetsScreen.SetActive(false);
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
    }

    public void noRotateCoinSetsButton()
    {
        SoundManager.buttonAudioSource.Play();
        StandardTouchScript.isCoinRotate = false;
        // Skipping rotation starts play at once. It does the same as doneButton, except that it
        // hides the coin-set screen rather than the done button.
        StandardTouchScript.isCarromGameStarted = true;
        redArrow.SetActive(false);
        coinCollectionCollider.enabled = false;
        coinSetsScreen.SetActive(false);
        // Play begins with playerTurn 1 in both start paths.
        StandardTouchScript.playerTurn = 1;
        readyToStrikeButtonGO.SetActive(true);

        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };

    }




    public void doneButton()
    {
        SoundManager.buttonAudioSource.Play();
        StandardTouchScript.isCoinRotate = false;
        StandardTouchScript.isCarromGameStarted = true;

        redArrow.SetActive(false);
        // Turning off the coin collection's collider stops further rotation input once play
        // starts.
        coinCollectionCollider.enabled = false;
        doneButtonGO.SetActive(false);
        StandardTouchScript.playerTurn = 1;
        readyToStrikeButtonGO.SetActive(true);

        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
    }


    public void nextBoardButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Negating flips the board side. For example 1 becomes -1, which Start then reads as the
        // else case when the scene reloads.
        StandardTouchScript.playerDirection *= -1;
        StandardTouchScript.strikeButtonDirection *= -1;
        Application.LoadLevel("Match Gameplay");


    }

    public void gameplayModeButton_ThreeBoardGameplay()
    {
        SoundManager.buttonAudioSource.Play();
        // Resets currentLevel before returning to the turn-choice scene.
        StandardTouchScript.currentLevel = 0;
        firstPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };
        secondPlayerCamera.GetComponent<CameraLayer>().LayerMask = new LayerMask { value = 1 << 0 };

        Application.LoadLevel("Turn_Choose");

    }


    public void nextMatch()
    {
        SoundManager.buttonAudioSource.Play();
        StandardTouchScript.playerDirection *= -1;
        StandardTouchScript.strikeButtonDirection *= -1;

        // Swaps each player's strike side between "left" and "right". Any other value is left as
        // it is.
        switch (StrikeSelectionPanelScript.player1_StrikeDirection)
        {
            case "left":
                StrikeSelectionPanelScript.player1_StrikeDirection = "right";
                break;
            case "right":
                StrikeSelectionPanelScript.player1_StrikeDirection = "left";
                break;
        }
        switch (StrikeSelectionPanelScript.player2_StrikeDirection)
        {
            case "left":
                StrikeSelectionPanelScript.player2_StrikeDirection = "right";
                break;
            case "right":
                StrikeSelectionPanelScript.player2_StrikeDirection = "left";
                break;
        }
        Application.LoadLevel("Match Gameplay");

    }

    /// <summary>
    /// Reloads the match scene without touching directions or camera masks.
    /// </summary>
    public void playAgainMatchGameplayButton()
    {
        SoundManager.buttonAudioSource.Play();
        Application.LoadLevel("Match Gameplay");

    }
    public void gameplayModesMatchGameplay()
    {
        SoundManager.buttonAudioSource.Play();
        Application.LoadLevel("Turn_Choose");

    }
}
