/*
 * Tests drive the Turn_Choose and Gameplay Modes scenes through Play, which starts a host on a
 * scene, feeds it typed commands (type, click, key, frame) and returns what those commands
 * printed. Assertions then read UI state by object name through Play's static lookups, and look
 * for printed lines that report scene loads, sounds and quitting. Mode flags are static fields on
 * UIGameplayModes, so they are read directly after each click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CarromTests
{
    /// <summary>The Turn_Choose and Gameplay Modes scenes.</summary>
    public class MenuTests
    {
        [Fact]
        public void NamesTypedAndConfirmedShowOnThePanelThenTheModesMenu()
        {
            Play play = new Play("Turn_Choose");
            play.Run("type Player1NameInput Alice", "type Player2NameInput Bob", "click PlayerNames confirmNamesButton", "frame");
            Assert.Equal("Alice", Play.Get<Text>("Player1Name").text);
            Assert.Equal("Bob", Play.Get<Text>("Player2Name").text);
            // Run returns only the text printed after its own starting mark, so this check covers
            // just the play click and not the earlier commands.
            Assert.Contains("scene Gameplay Modes", play.Run("click PlayerNames playButton"));
        }

        [Fact]
        public void HandChoiceMovesTheHighlightAndPlacesTheReadyButtons()
        {
            Play play = new Play("Turn_Choose");
            // A chosen hand's highlight is yellow at alpha 0.3, and an unchosen one is checked by
            // alpha 0 alone.
            Color chosen = new Color(1, 1, 0, 0.3f);
            // Before any choice, player 1's right hand is already highlighted.
            Assert.Equal(chosen, Play.Get<Image>("Player1RightHighlight").color);
            play.Run("click StrikeSelection selectStrikeHandButton");
            Assert.True(Play.Object("StrikeSelectionPanel").activeSelf);
            // Opening hand selection hides the main Canvas, and doneButton reverses both states
            // below.
            Assert.False(Play.Object("Canvas").activeSelf);
            play.Run("click StrikeSelection player1_LeftButton", "click StrikeSelection player2_RightButton");
            Assert.Equal(chosen, Play.Get<Image>("Player1LeftHighlight").color);
            Assert.Equal(0, Play.Get<Image>("Player1RightHighlight").color.a);
            Assert.Equal(chosen, Play.Get<Image>("Player2RightHighlight").color);
            play.Run("click StrikeSelection doneButton");
            Assert.False(Play.Object("StrikeSelectionPanel").activeSelf);
            Assert.True(Play.Object("Canvas").activeSelf);

            play.Run("click PlayerNames playButton", "click ModesMenu board1_Gameplay_Mode");
            // After the hand choices, the ready buttons sit at the same x (410) and mirrored y,
            // -225 for player 1 and 225 for player 2.
            Assert.Equal(new Vector3(410, -225, 0), Play.Object("ReadyToStrikePlayer1").transform.localPosition);
            Assert.Equal(new Vector3(410, 225, 0), Play.Object("ReadyToStrikePlayer2").transform.localPosition);
        }

        [Theory]
        [InlineData("board1_Gameplay_Mode", true, false, false)]
        [InlineData("board2_Gameplay_Mode", false, true, false)]
        [InlineData("match_Gameplay_Mode", false, false, true)]
        public void EachModeSetsItsFlagAndLoadsTheMatch(string button, bool single, bool three, bool match)
        {
            Play play = new Play("Gameplay Modes");
            string printed = play.Run("click ModesMenu " + button);
            // Comparing the flags as one array checks that exactly the expected flag is set for
            // each mode.
            Assert.Equal(new[] { single, three, match }, new[] { UIGameplayModes.isSingleBoard, UIGameplayModes.isThreeBoard, UIGameplayModes.isMatchGameplay });
            Assert.Contains("play button volume 1", printed);
            Assert.Contains("scene Match Gameplay", printed);
        }

        [Fact]
        public void ExitReturnsToTurnChooseAndQuitEndsTheRun()
        {
            Play play = new Play("Gameplay Modes");
            Assert.Contains("scene Turn_Choose", play.Run("click ModesMenu exitButton"));
            Assert.Contains("quit", play.Run("click QuitButton exitButton"));
            Assert.True(play.Quit);

            play = new Play("Gameplay Modes");
            // Escape prints no quit during its own command, and the quit appears only on the
            // following frame.
            Assert.DoesNotContain("quit", play.Run("key Escape"));
            Assert.Contains("quit", play.Run("frame"));
        }

        [Fact]
        public void ButtonHighlightTogglesItsColour()
        {
            Play play = new Play("Turn_Choose");
            play.Run("click BetButton SetButtonPlaced");
            // The first click turns the button opaque yellow, and the second returns it to
            // half-transparent white.
            Assert.Equal(new Color(1, 1, 0, 1), Play.Get<Image>("BetButton").color);
            play.Run("click BetButton SetButtonPlaced");
            Assert.Equal(new Color(1, 1, 1, 0.5f), Play.Get<Image>("BetButton").color);
        }
    }
}
