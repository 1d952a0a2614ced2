/*
 * Plays the Match Gameplay scene after the same steps a player takes, then checks the carrom rules
 * through StandardTouchScript's static fields and through which UI objects are active. Match types
 * both names on Turn_Choose and picks a mode. Started declines turning the coin set and runs one
 * frame so player 1 can strike. Strike readies and drags the child striker, and Fouled builds a
 * foul on top of these. The static fields and the single Debug.Output writer are shared by every
 * test, so the assembly-wide setting that turns off parallel test runs matters here.
 */
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CarromTests
{
    /// <summary>The "Match Gameplay" scene, reached as a player reaches it: names, then a mode.</summary>
    public class MatchTests
    {
        /// <summary>
        /// Names are typed and confirmed before Play is clicked, and the mode button loads the
        /// match, so the returned Play already sits in the match with the coin-set question
        /// showing.
        /// </summary>
        static Play Match(string mode = "board1_Gameplay_Mode")
        {
            Play play = new Play("Turn_Choose");
            play.Run("type Player1NameInput Alice", "type Player2NameInput Bob", "click PlayerNames confirmNamesButton",
                "click PlayerNames playButton", "click ModesMenu " + mode);
            return play;
        }

        /// <summary>A match whose coin set was left as it is, with player 1 to strike.</summary>
        static Play Started()
        {
            Play play = Match();
            // The frame after No is where the game start is checked: NoLeavesTheCoinSetAsItIs
            // expects ReadyToStrikePlayer1 to be active once it has run.
            play.Run("click GameUI noRotateCoinSetsButton", "frame");
            return play;
        }

        /// <summary>Ready, then a drag of the child striker by that many pixels up the screen.</summary>
        static string Strike(Play play, int pixels)
        {
            // Touch id 9 stays apart from ids 1 to 8 used elsewhere in these tests. The drag
            // starts on the child striker at (753, 194) and moves straight up by the given pixels,
            // so 108 makes a full strike, 10 is too short and 400 hits the cap.
            return play.Run("click GameUI readyToStrike", "touch 9 ChildStriker 753 194", "move 9 753 " + (194 + pixels), "release 9");
        }

        /// <summary>
        /// Uses activeInHierarchy, so an object also counts as hidden when any parent is inactive.
        /// </summary>
        static bool Active(string name) { return Play.Object(name).activeInHierarchy; }

        [Fact]
        public void MatchStartsWithPlayerOneBelowAndTheBoardBlockedByTheCoinSetScreen()
        {
            Play play = Match();
            // Player 1 starts below, with the striker on the near baseline at z -4.17. A touch on
            // it prints none while the coin-set screen is up, which shows that screen is blocking
            // hits to the board.
            Assert.Equal(new Vector3(2.26f, 0.2f, -4.17f), Play.Object("Striker").transform.position);
            Assert.Equal("white", Play.Get<Image>("Player1Tex").sprite.name);
            Assert.True(Active("Player1Camera"));
            Assert.False(Active("Player2Camera"));
            Assert.True(Active("CoinSetsScreen"));
            Assert.Contains("touch 1 (753, 192) none", play.Run("touch 1 Striker 753 192"));
        }

        [Fact]
        public void TwoFingerTwistTurnsTheCoinSetUntilDoneThenPlayerOneStrikes()
        {
            Play play = Match();
            play.Run("click GameUI yesRotateCoinSetsButton");
            Assert.False(Active("CoinSetsScreen"));
            // Touch 2 starts 200 px left of touch 1, and 226.795 is 400 - 173.205, so it swings 60
            // degrees about touch 1 at the same 200 px spacing. The set and White1 end at a yaw of
            // 300, that is -60, within one decimal place.
            play.Run("touch 1 CoinCollection 753 400", "touch 2 CoinCollection 553 400", "move 2 653 226.795", "release 1", "release 2");
            Assert.Equal(300, Play.Object("CoinCollection").transform.rotation.eulerAngles.y, 1);
            Assert.Equal(300, Play.Object("White1").transform.rotation.eulerAngles.y, 1);

            // Done and one frame start the game with player 0 to strike. After that the coin set
            // no longer takes touches.
            play.Run("click GameUI doneButton", "frame");
            Assert.True(StandardTouchScript.isCarromGameStarted);
            Assert.Equal(0, StandardTouchScript.playerTurn);
            Assert.True(Active("ReadyToStrikePlayer1"));
            Assert.Contains("none", play.Run("touch 3 CoinCollection 753 400"));
        }

        [Fact]
        public void NoLeavesTheCoinSetAsItIs()
        {
            Play play = Match();
            play.Run("click GameUI noRotateCoinSetsButton", "frame");
            // After No, a drag on the coin set hits nothing and its rotation stays the identity.
            Assert.Contains("none", play.Run("touch 1 CoinCollection 753 400", "move 1 800 450"));
            Assert.Equal(Quaternion.identity, Play.Object("CoinCollection").transform.rotation);
            Assert.True(Active("ReadyToStrikePlayer1"));
        }

        [Fact]
        public void ReadyIsRefusedWhileTheStrikerTouchesSideCoinsOrCoinsBetweenTheLines()
        {
            Play play = Started();
            // Alignment mode shows its hint, and the next click on Ready is tested under each kind
            // of contact.
            play.Run("click GameUI strikerAlignment");
            Assert.True(Active("StrikerAlignmentTextPlayer1"));

            // While the striker overlaps SideCoins, Ready shows a placement message, keeps the
            // child striker hidden and clears the message after 1.5 s.
            play.Run("trigger Striker SideCoins enter", "click GameUI readyToStrike");
            Assert.True(Active("StrikerPlacementMessagePlayer1"));
            Assert.False(Active("ChildStriker"));
            play.Run("wait 1.5");
            Assert.False(Active("StrikerPlacementMessagePlayer1"));
            Assert.True(Active("ReadyToStrikeTextPlayer1"));

            // Overlapping a coin between the lines brings up a separate cannot-strike screen, also
            // timed at 1.5 s. Ready is accepted only once every trigger has been exited.
            play.Run("trigger Striker SideCoins exit", "trigger Striker White1 enter", "click GameUI readyToStrike");
            Assert.True(Active("CannotStrikeScreenPlayer1"));
            play.Run("wait 1.5");
            Assert.False(Active("CannotStrikeScreenPlayer1"));

            play.Run("trigger Striker White1 exit", "click GameUI readyToStrike");
            Assert.True(Active("ChildStriker"));
            Assert.True(StandardTouchScript.isReadyToStrike);
        }

        [Fact]
        public void DraggingTheChildStrikerStrikesAndTheTurnPassesWhenAllIsAtRest()
        {
            Play play = Started();
            // A 108 px drag gives a velocity of (0, 0, 10.8), one tenth of a unit per pixel along
            // z, and the power bar reads 0.509 to three places.
            Strike(play, 108);
            Assert.Equal(new Vector3(0, 0, 10.8f), Play.Get<Rigidbody>("Striker").velocity);
            Assert.Equal(0.509f, Play.Get<Image>("ProgressBarPlayer1").fillAmount, 3);
            // While the striker is still moving, a second Ready and a drag of the child striker
            // must leave its velocity unchanged.
            play.Run("click GameUI readyToStrike");
            Vector3 moving = Play.Get<Rigidbody>("Striker").velocity;
            play.Run("touch 8 ChildStriker 753 207", "move 8 753 150", "release 8");
            Assert.Equal(moving, Play.Get<Rigidbody>("Striker").velocity);
            // After 4 s the striker is at rest, the turn passes to player 2 and the striker moves
            // to the far baseline at z 4.08, against -4.17 for player 1.
            play.Run("wait 4");
            Assert.Equal(Vector3.zero, Play.Get<Rigidbody>("Striker").velocity);
            Assert.Equal(1, StandardTouchScript.playerTurn);
            Assert.True(Active("ReadyToStrikePlayer2"));
            Assert.Equal(new Vector3(2.26f, 0.2f, 4.08f), Play.Object("Striker").transform.position);
        }

        [Fact]
        public void AShortDragGoesBackToAlignmentAndALongOneIsCapped()
        {
            Play play = Started();
            // At one tenth per pixel, 10 px would give a speed of 1, but it counts as too short:
            // the striker stays still and the game returns to alignment with Ready shown again.
            Strike(play, 10);
            Assert.Equal(Vector3.zero, Play.Get<Rigidbody>("Striker").velocity);
            Assert.True(StandardTouchScript.isStrikerAlignment);
            Assert.False(StandardTouchScript.isReadyToStrike);
            Assert.True(Active("ReadyToStrikePlayer1"));

            // 400 px would give 40 at one tenth per pixel, but the speed is capped at 25.
            Strike(play, 400);
            Assert.Equal(new Vector3(0, 0, 25), Play.Get<Rigidbody>("Striker").velocity);
        }

        [Fact]
        public void PocketedCoinsScoreStackAndDecideWhoStrikesNext()
        {
            Play play = Started();
            // Pocketing prints the pocket sound with a volume. A white scores for player 1 and is
            // stacked off the board at z -6.71, a black at z 6.71 on the other side.
            Assert.Contains("play pocket volume", play.Run("trigger White1 Hole1 enter"));
            Assert.Equal(1, StandardTouchScript.player1PockettedScore);
            Assert.Equal(new Vector3(0.5f, 0.3f, -6.71f), Play.Object("White1").transform.position);
            // Turns follow colour: player 1 keeps the turn after a white and loses it after a
            // black, and player 2 likewise keeps it after a black and loses it after a white.
            play.Run("frame");
            Assert.Equal(0, StandardTouchScript.playerTurn);

            play.Run("trigger Black1 Hole1 enter");
            Assert.Equal(new Vector3(0.5f, 0.3f, 6.71f), Play.Object("Black1").transform.position);
            play.Run("frame");
            Assert.Equal(1, StandardTouchScript.playerTurn);
            Assert.Equal(1, StandardTouchScript.player2PockettedScore);

            play.Run("trigger Black2 Hole2 enter", "frame");
            Assert.Equal(1, StandardTouchScript.playerTurn);
            play.Run("trigger White2 Hole2 enter", "frame");
            Assert.Equal(0, StandardTouchScript.playerTurn);
        }

        [Fact]
        public void QueenCoveredByAnOwnCoinIsWon()
        {
            Play play = Started();
            // The queen goes to the pocketed stack at x -2 and now needs an own coin to cover it.
            // Player 1 keeps the turn to try.
            play.Run("trigger Queen Hole1 enter");
            Assert.Equal(new Vector3(-2, 0.3f, -6.71f), Play.Object("Queen").transform.position);
            play.Run("frame");
            Assert.True(StandardTouchScript.isQueenRequireWhiteCoin);
            Assert.Equal(0, StandardTouchScript.playerTurn);

            // Covering it with a white in the next strike, settled by the 4 s wait, gives the
            // queen to player 1 and clears both queen flags.
            Strike(play, 108);
            play.Run("trigger White1 Hole1 enter", "wait 4");
            Assert.Equal("player1", StandardTouchScript.whoGotQueen);
            Assert.False(StandardTouchScript.isQueenRequireWhiteCoin);
            Assert.False(StandardTouchScript.isQueenBeingPlaced);
        }

        [Fact]
        public void QueenAndItsCoverInOneStrikeIsWon()
        {
            Play play = Started();
            // Covering with a white in the same strike, before the frame that settles it, also
            // wins the queen.
            play.Run("trigger Queen Hole1 enter", "trigger White1 Hole2 enter", "frame");
            Assert.Equal("player1", StandardTouchScript.whoGotQueen);
            Assert.False(StandardTouchScript.isQueenRequireCommonCoin);
        }

        [Fact]
        public void UncoveredQueenGoesBackToTheCentreToBePlaced()
        {
            Play play = Started();
            // A strike that leaves the queen uncovered sends it back to the board centre at (2.26,
            // 0.2, 0), shows its glow and Done button, and sets the placing flag.
            play.Run("trigger Queen Hole1 enter", "frame");
            Strike(play, 108);
            play.Run("wait 4");
            Assert.Equal(new Vector3(2.26f, 0.2f, 0), Play.Object("Queen").transform.position);
            Assert.True(StandardTouchScript.isQueenBeingPlaced);
            Assert.True(Active("QueenGlow"));
            Assert.True(Active("QueenDone"));

            // A 20 px drag up moves it 0.4 along z, that is 0.02 per pixel, and its Done button
            // ends placement.
            play.Run("touch 4 Queen 753 400", "move 4 753 420", "release 4", "frame", "click Queen coin_DoneButton");
            Assert.False(StandardTouchScript.isQueenBeingPlaced);
            Assert.False(Active("QueenDone"));
            Assert.Equal(new Vector3(2.26f, 0.2f, 0.4f), Play.Object("Queen").transform.position);
        }

        /// <summary>Player 1 pockets two whites, then strikes the striker into a hole.</summary>
        static Play Fouled()
        {
            // Player 1 first pockets two whites and keeps the turn, then pockets the striker. The
            // pocket sound plays at once, while the foul sound waits for the next frame.
            Play play = Started();
            play.Run("trigger White1 Hole1 enter", "trigger White2 Hole2 enter", "frame");
            Strike(play, 108);
            Assert.Contains("play pocket", play.Run("trigger Striker Hole3 enter"));
            Assert.True(Active("FoulScreen"));
            Assert.Contains("play foul", play.Run("frame"));
            return play;
        }

        [Fact]
        public void FoulGivesBackACoinThatGlowsByWhereItIsAndIsPlacedByDone()
        {
            // The foul returns one white: the score drops from 2 to 1, and White2 comes back at z
            // -0.9 with its Done button. The foul screen is gone after 0.5 s.
            Play play = Fouled();
            Assert.Equal(1, StandardTouchScript.player1PockettedScore);
            Assert.Equal(new Vector3(2.26f, 0.2f, -0.9f), Play.Object("White2").transform.position);
            Assert.True(Active("White2Done"));
            play.Run("wait 0.5");
            Assert.False(Active("FoulScreen"));

            // The glow shows whether the spot is allowed: red after a drag to 500, blue back at
            // 380, and red again while the coin overlaps the queen, when Done is refused with a
            // printed message.
            play.Run("touch 5 White2 753 355", "move 5 753 500", "release 5", "frame");
            Assert.Equal(Color.red, Play.Get<SpriteRenderer>("White2Glow").color);
            play.Run("touch 5 White2 753 500", "move 5 753 380", "release 5", "frame");
            Assert.Equal(Color.blue, Play.Get<SpriteRenderer>("White2Glow").color);
            play.Run("trigger White2 Queen enter", "frame");
            Assert.Equal(Color.red, Play.Get<SpriteRenderer>("White2Glow").color);
            Assert.Contains("Unable to place coin", play.Run("click White2Done coin_DoneButton"));

            // Once the overlap is exited, Done places the coin: its drag script is turned off, its
            // rigidbody goes back to physics and the placing flag is cleared.
            play.Run("trigger White2 Queen exit", "frame", "click White2Done coin_DoneButton");
            Assert.False(Active("White2Done"));
            Assert.False(Play.Get<CoinDragScript>("White2").enabled);
            Assert.False(StandardTouchScript.isCoinBeingPlaced);
            Assert.False(Play.Get<Rigidbody>("White2").isKinematic);
        }

        [Fact]
        public void TheCoinsOwnDoneHandlerPlacesItToo()
        {
            Play play = Fouled();
            // A click routed to the coin object's own Done handler places it just like the
            // separate Done button does.
            play.Run("frame", "click White2 coin_DoneButton");
            Assert.False(Active("White2Done"));
            Assert.False(StandardTouchScript.isCoinBeingPlaced);
        }

        [Fact]
        public void ARedCoinsDoneIsRefusedWhileAnotherReturnedCoinIsBlue()
        {
            Play play = Started();
            Strike(play, 108);
            // Two whites and then the striker are pocketed in one strike. After the 4 s wait,
            // White1 is dragged onto a spot that turns it red while White2 stays blue.
            play.Run("trigger White1 Hole1 enter", "trigger White2 Hole2 enter", "trigger Striker Hole4 enter", "wait 4");
            play.Run("touch 5 White1 753 355", "move 5 753 500", "release 5", "frame");
            Assert.Equal(Color.red, Play.Get<SpriteRenderer>("White1Glow").color);
            Assert.Equal(Color.blue, Play.Get<SpriteRenderer>("White2Glow").color);
            // A red coin's Done is refused and its button stays up, even with another returned
            // coin showing blue.
            Assert.Contains("Unable to place coin", play.Run("click White1Done coin_DoneButton"));
            Assert.True(Active("White1Done"));
        }

        [Fact]
        public void FoulWithNoCoinToGiveBackLeavesADueThatIsPaidBackCoinForCoin()
        {
            Play play = Started();
            Strike(play, 108);
            // A foul with no white pocketed leaves one white due, shown as "1" next to player 1,
            // and no coin is waiting to be placed.
            play.Run("trigger Striker Hole3 enter", "frame", "wait 0.5");
            Assert.Equal(1, StandardTouchScript.whiteDueCount);
            Assert.Equal("1", Play.Get<Text>("Player1DueCount").text);
            Assert.False(StandardTouchScript.isCoinBeingPlaced);

            // Of the three whites pocketed, one pays the due, so the count shows "0". Only White3
            // comes back to be placed, and White2 has no Done button.
            play.Run("trigger White1 Hole1 enter", "trigger White2 Hole2 enter", "trigger White3 Hole3 enter", "frame", "frame");
            Assert.Equal("0", Play.Get<Text>("Player1DueCount").text);
            Assert.True(Active("White3Done"));
            Assert.False(Active("White2Done"));
        }

        [Fact]
        public void NineCoinsWinTheBoardForTheNamedPlayer()
        {
            Play play = Started();
            // With the queen and all nine whites pocketed, two frames later the board goes to
            // player 1 for 14 points, and the message uses the name typed in Match.
            play.Run("trigger Queen Hole1 enter");
            for (int i = 1; i <= 9; i++) play.Run("trigger White" + i + " Hole2 enter");
            play.Run("frame 2");
            Assert.Equal("player1", StandardTouchScript.whoWonBoard);
            Assert.Equal(14, StandardTouchScript.playerWinByPoints);
            Assert.True(Active("BoardWinScreen"));
            Assert.Equal("Alice has won the board", Play.Get<Text>("WinMessage").text);
        }

        [Fact]
        public void ExitAsksToConfirmWithTheBoardBlocked()
        {
            Play play = Started();
            // While the confirmation screen is up a touch on the striker hits nothing. No closes
            // it and the striker is hit again, while Yes loads the modes scene.
            play.Run("click GameUI exitButton");
            Assert.True(Active("ConfirmationScreen"));
            Assert.Contains("none", play.Run("touch 1 Striker 753 192", "release 1"));
            play.Run("click GameUI noButton");
            Assert.False(Active("ConfirmationScreen"));
            Assert.Contains("object Striker", play.Run("touch 1 Striker 753 192", "release 1"));
            play.Run("click GameUI exitButton");
            Assert.Contains("scene Gameplay Modes", play.Run("click GameUI yesButton"));
        }

        /// <summary>
        /// Each button on GameUI should print the load of the scene paired with it.
        /// </summary>
        [Theory]
        [InlineData("playAgainButton", "scene Match Gameplay")]
        [InlineData("playAgainMatchGameplayButton", "scene Match Gameplay")]
        [InlineData("gameplayModeButton", "scene Gameplay Modes")]
        [InlineData("reset", "scene Turn_Choose")]
        [InlineData("gameplayModeButton_ThreeBoardGameplay", "scene Turn_Choose")]
        [InlineData("gameplayModesMatchGameplay", "scene Turn_Choose")]
        public void MenuButtonsLoadTheirScene(string button, string scene)
        {
            Play play = Started();
            Assert.Contains(scene, play.Run("click GameUI " + button));
        }

        [Fact]
        public void NextBoardAndNextMatchSwapSidesAndANewGameStartsUnswapped()
        {
            Play play = Match();
            // Next board swaps the sides before the coin set is settled: player direction becomes
            // -1, player 1 plays black from the far baseline at z 4.08 with player 2's camera, and
            // their Ready panel moves.
            play.Run("click GameUI nextBoardButton");
            Assert.Equal(-1, StandardTouchScript.playerDirection);
            Assert.Equal("black", Play.Get<Image>("Player1Tex").sprite.name);
            Assert.True(Active("Player2Camera"));
            play.Run("click GameUI noRotateCoinSetsButton", "frame");
            Assert.Equal(new Vector3(2.26f, 0.2f, 4.08f), Play.Object("Striker").transform.position);
            Assert.Equal(new Vector3(-410, 225, 0), Play.Object("ReadyToStrikePlayer1").transform.localPosition);

            // Next match puts the direction back to 1.
            play.Run("click GameUI nextMatch");
            Assert.Equal(1, StandardTouchScript.playerDirection);

            // A fresh match that goes through reset and the menus starts unswapped again, even
            // though next board was pressed first.
            play = Match();
            play.Run("click GameUI nextBoardButton", "click GameUI reset", "click PlayerNames playButton", "click ModesMenu board1_Gameplay_Mode");
            Assert.Equal(1, StandardTouchScript.playerDirection);
            Assert.Equal("white", Play.Get<Image>("Player1Tex").sprite.name);
        }

        [Fact]
        public void NextMatchSwapsTheHands()
        {
            Play play = new Play("Turn_Choose");
            // Choosing the left hand and then pressing next match gives player 1 the right hand,
            // and the Ready panel takes the same position it has after a side swap.
            play.Run("click StrikeSelection player1_LeftButton", "click PlayerNames playButton", "click ModesMenu match_Gameplay_Mode", "click GameUI nextMatch");
            Assert.Equal("right", StrikeSelectionPanelScript.player1_StrikeDirection);
            Assert.Equal(new Vector3(-410, 225, 0), Play.Object("ReadyToStrikePlayer1").transform.localPosition);
        }

        [Fact]
        public void ContactsSoundWithAVolumeFromSpeed()
        {
            Play play = Started();
            Strike(play, 108);
            // Volume follows speed: a coin at 4.5 plays at 0.45. Both striker contacts after a 108
            // px strike print exactly 1, so the volume tops out at 1.
            Assert.Contains("play striker_border volume 1\n", play.Run("collide Striker Border enter"));
            Assert.Contains("play striker_coin volume 1\n", play.Run("collide Striker White1 enter"));
            Play.Get<Rigidbody>("Black1").velocity = new Vector3(0, 0, 4.5f);
            Assert.Contains("play coin_coin volume 0.45", play.Run("collide Black1 White2 enter"));
        }

        [Fact]
        public void ViewportCameraFollowsItsAnchors()
        {
            Play play = Started();
            // The viewport camera follows its anchors after a frame. In a 1280 by 800 screen its
            // rect is 440, 250, 500, 350 pixels, and its orthographic size is 350/800, checked to
            // four places.
            Play.Object("TopLeftAnchor").transform.position = new Vector3(-4, 0, 4);
            play.Run("frame");
            Camera camera = Play.Get<Camera>("ViewportCamera");
            Assert.Equal(new Rect(440 / 1280f, 250 / 800f, 500 / 1280f, 350 / 800f), camera.rect);
            Assert.Equal(350 / 800f, camera.orthographicSize, 4);
            // With an anchor inactive, the camera is turned off.
            Play.Object("TopLeftAnchor").SetActive(false);
            play.Run("frame");
            Assert.False(camera.enabled);
        }
    }
}
