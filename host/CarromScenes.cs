/*
 * Builds the carrom game's three scenes in code: name entry with the strike-hand panel, the modes
 * menu, and the match with its board, coins, striker and interface. Host registers these builders
 * with the SceneManager. Each builder first calls Sounds(), then creates objects through Scene's
 * Make and Hidden helpers and writes references straight into the game scripts' public fields, so
 * a scene is fully wired when its builder returns. MatchGameplay creates each object before the
 * script that points at it. The coin list it fills, eighteen coins then the queen, is handed to
 * StandardTouchScript, while each coin's own script gets its drag script and sounds. Coin() is the
 * one maker shared by every coin and the queen.
 */
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using static CarromHost.Scene;

namespace CarromHost
{
    /// <summary>The carrom game's three scenes, built as their editor scenes would lay them out.</summary>
    static class CarromScenes
    {
        /// <summary>
        /// Builds the name-entry scene. The two name inputs and the bet button sit under the
        /// canvas, while the strike-selection panel and its script are separate root objects. That
        /// script gets both the panel and the canvas, plus the panel's own Text and Image children
        /// for the two names and for each player's left and right hand highlight.
        /// </summary>
        public static void TurnChoose()
        {
            Sounds();
            GameObject canvas = Make("Canvas", null, typeof(CanvasScript));
            PlayerNamesScript names = Make("PlayerNames", canvas, typeof(PlayerNamesScript)).GetComponent<PlayerNamesScript>();
            names.player1_NameInput = Make("Player1NameInput", canvas, typeof(InputField)).GetComponent<InputField>();
            names.player2_NameInput = Make("Player2NameInput", canvas, typeof(InputField)).GetComponent<InputField>();
            Make("QuitButton", canvas, typeof(Button), typeof(ButtonScript));
            // The highlight script gets the Button on its own object. The selected colour is
            // opaque yellow (1, 1, 0, 1); the unselected one is white at half alpha.
            Button_highlight highlight = Make("BetButton", canvas, typeof(Image), typeof(Button), typeof(Button_highlight)).GetComponent<Button_highlight>();
            highlight.bet_button = highlight.GetComponent<Button>();
            highlight.color_selected = new Color(1, 1, 0, 1);
            highlight.color_unSelected = new Color(1, 1, 1, 0.5f);

            GameObject panel = Make("StrikeSelectionPanel", null);
            StrikeSelectionPanelScript hands = Make("StrikeSelection", null, typeof(StrikeSelectionPanelScript)).GetComponent<StrikeSelectionPanelScript>();
            hands.strikeSelectionPanel = panel;
            hands.uiCanvas = canvas;
            hands.player1_Name = Make("Player1Name", panel, typeof(Text)).GetComponent<Text>();
            hands.player2_Name = Make("Player2Name", panel, typeof(Text)).GetComponent<Text>();
            hands.player1_LeftColor = Make("Player1LeftHighlight", panel, typeof(Image)).GetComponent<Image>();
            hands.player1_RightColor = Make("Player1RightHighlight", panel, typeof(Image)).GetComponent<Image>();
            hands.player2_LeftColor = Make("Player2LeftHighlight", panel, typeof(Image)).GetComponent<Image>();
            hands.player2_RightColor = Make("Player2RightHighlight", panel, typeof(Image)).GetComponent<Image>();
        }

        /// <summary>
        /// The modes scene holds only the sound manager and the menu object with its script.
        /// </summary>
        public static void GameplayModes()
        {
            Sounds();
            Make("ModesMenu", null, typeof(UIGameplayModes));
        }

        /// <summary>
        /// Builds the match. Three cameras sit 10 units above the board centre at x 2.26: the one
        /// tagged MainCamera, and one per player, each with a CameraLayer. The two player cameras
        /// go to both StandardTouchScript and GameUIScript below.
        /// </summary>
        public static void MatchGameplay()
        {
            SoundManager sounds = Sounds();
            // The touch manager is made first; its SendMessageTarget is set once the striker
            // exists.
            TouchManager touches = Make("TouchManager", null, typeof(TouchManager)).GetComponent<TouchManager>();
            Make("Main Camera", null, new Vector3(2.26f, 10, 0), typeof(Camera)).tag = "MainCamera";
            GameObject camera1 = Make("Player1Camera", null, new Vector3(2.26f, 10, 0), typeof(Camera), typeof(CameraLayer));
            GameObject camera2 = Make("Player2Camera", null, new Vector3(2.26f, 10, 0), typeof(Camera), typeof(CameraLayer));

            // The board, centred at x 2.26, with its holes, borders and the side coins by the baselines.
            GameObject board = Make("Board", null, new Vector3(2.26f, 0, 0));
            board.transform.localScale = new Vector3(10, 1, 10);
            Paint(board, new Color(0.9f, 0.8f, 0.6f));
            for (int i = 0; i < 4; i++)
            {
                // The four pockets sit 4.6 to each side of the centre. Even i goes left (x -2.34)
                // and odd i right (x 6.86); i 0 and 1 get z -4.6, and i 2 and 3 get z 4.6. So
                // Hole1 is at (-2.34, 0, -4.6) and Hole4 at (6.86, 0, 4.6).
                GameObject hole = Make("Hole" + (i + 1), null, new Vector3(2.26f + (i % 2 == 0 ? -4.6f : 4.6f), 0, i < 2 ? -4.6f : 4.6f), typeof(BoxCollider));
                hole.tag = "hole";
                hole.transform.localScale = new Vector3(0.5f, 1, 0.5f);
            }
            // BoardHole sits at the same spot as Hole1 but is tagged boardhole instead of hole.
            Make("BoardHole", null, new Vector3(-2.34f, 0, -4.6f), typeof(BoxCollider)).tag = "boardhole";
            Make("Border", null, new Vector3(2.26f, 0, 5.1f), typeof(BoxCollider)).tag = "border";
            // SideCoins and AlignmentBar share the striker's baseline: y 0.2, z -4.17.
            Make("SideCoins", null, new Vector3(3.5f, 0.2f, -4.17f), typeof(BoxCollider)).tag = "sidecoins";
            Make("AlignmentBar", null, new Vector3(2.26f, 0.2f, -4.17f), typeof(BoxCollider), typeof(AlignmentColliderBarScript));

            // The coins, in two rings about the queen, under the coin collection that the set-rotation turns.
            GameObject collection = Make("CoinCollection", null, new Vector3(2.26f, -2.287f, 0), typeof(BoxCollider), typeof(TransformGesture), typeof(TransformMyScript));
            List<GameObject> coins = new List<GameObject>();
            // The eighteen coins alternate white and black by index and are numbered by i/2+1, so
            // i 0 gives White1, i 1 Black1 and i 17 Black9. The first six form the inner ring at
            // radius 0.35, one every 60 degrees; the other twelve form the outer ring at 0.7, one
            // every 30 degrees. For i 7: black, angle (7-6)/12 of a turn = 30 degrees, local x
            // 0.7·cos 30 ≈ 0.606, z 0.35, name Black4.
            for (int i = 0; i < 18; i++)
            {
                bool white = i % 2 == 0;
                float radius = i < 6 ? 0.35f : 0.7f, angle = (i < 6 ? i / 6f : (i - 6) / 12f) * 2 * (float)System.Math.PI;
                GameObject coin = Coin((white ? "White" : "Black") + (i / 2 + 1), collection, new Vector3(radius * (float)System.Math.Cos(angle), 2.487f, radius * (float)System.Math.Sin(angle)), white ? Color.white : Color.black, sounds);
                // White and black coins get the same wiring: a drag script, their own AudioSource,
                // and the border, coin and pocket clips shared from the sound manager.
                if (white)
                {
                    WhiteCoinScript s = coin.AddComponent<WhiteCoinScript>();
                    s.coin_drag_script = coin.AddComponent<CoinDragScript>();
                    s.coinAudioSource = coin.AddComponent<AudioSource>();
                    s.coinBorderAudioClip = sounds.coin_borderAudioClip;
                    s.coinAudioClip = sounds.coin_coin_AudioClip;
                    s.coinPockettedAudioClip = sounds.coinbPockettedAudioClip;
                }
                else
                {
                    BlackCoinScript s = coin.AddComponent<BlackCoinScript>();
                    s.coin_drag_script = coin.AddComponent<CoinDragScript>();
                    s.coinAudioSource = coin.AddComponent<AudioSource>();
                    s.coinBorderAudioClip = sounds.coin_borderAudioClip;
                    s.coinAudioClip = sounds.coin_coin_AudioClip;
                    s.coinPockettedAudioClip = sounds.coinbPockettedAudioClip;
                }
                coins.Add(coin);
            }
            // The queen sits at the collection's centre and is added last, so it is index 18 in
            // coins. It gets its own coin and drag scripts but no AudioSource or clips.
            GameObject queen = Coin("Queen", collection, new Vector3(0, 2.487f, 0), Color.red, sounds);
            queen.AddComponent<QueenCoinScript>().coin_drag_script = queen.AddComponent<QueenCoinDragScript>();
            coins.Add(queen);
            // The reference points sit at local z -0.9 and 0.9, just past the outer ring's 0.7.
            // That puts WhiteRef at world z -0.9 and BlackRef at 0.9.
            GameObject whiteRef = Make("WhiteRef", collection);
            whiteRef.transform.localPosition = new Vector3(0, 2.487f, -0.9f);
            GameObject blackRef = Make("BlackRef", collection);
            blackRef.transform.localPosition = new Vector3(0, 2.487f, 0.9f);
            // CoinRef is a bare root object, handed to StandardTouchScript as coinGO.
            GameObject coinRef = Make("CoinRef", null);

            // The striker lies on a scaled holder: its local z stays under 0.089 on the board.
            GameObject holder = Make("StrikerHolder", null);
            // With the holder at the origin scaled 59.045, the striker's world position (2.26,
            // 0.2, -4.17) becomes local (about 0.038, 0.0034, -0.0706). Its own 0.0085 scale gives
            // a world scale of about 0.5.
            holder.transform.localScale = new Vector3(59.045f, 59.045f, 59.045f);
            GameObject striker = Make("Striker", holder, new Vector3(2.26f, 0.2f, -4.17f), typeof(Rigidbody), typeof(MeshCollider), typeof(AudioSource), typeof(PressGesture), typeof(ReleaseGesture), typeof(TransformGesture));
            striker.transform.localScale = new Vector3(0.0085f, 0.0085f, 0.0085f);
            striker.tag = "striker";
            Paint(striker, new Color(0.95f, 0.95f, 0.8f));
            // The child striker is offset 0.1 along the striker's local z. It carries the drag
            // script and its own press, release and transform gestures, separate from those on the
            // striker.
            GameObject childStriker = Make("ChildStriker", striker, typeof(TransformGesture), typeof(PressGesture), typeof(ReleaseGesture), typeof(DragStrikerScript));
            childStriker.transform.localPosition = new Vector3(0, 0, 0.1f);
            // The touch manager's messages go to the striker, which gets StandardTouchScript
            // below.
            touches.SendMessageTarget = striker;

            // The interface: screens, messages, labels and buttons.
            GameObject canvas = Make("Canvas", null);
            GameObject coinSets = Make("CoinSetsScreen", canvas);
            coinSets.layer = 6;
            // The confirmation screen starts inactive and is given only to GameUIScript.
            GameObject confirmation = Hidden("ConfirmationScreen", canvas);
            confirmation.layer = 6;
            // The Done button sits 300 below the canvas origin and goes to both scripts: to
            // StandardTouchScript as its RectTransform, to GameUIScript as the object.
            GameObject done = Make("CoinSetDoneButton", canvas, typeof(RectTransform), typeof(Button));
            done.transform.localPosition = new Vector3(0, -300, 0);
            GameObject readyButtons = Make("ReadyToStrikeButtons", canvas);
            GameObject ready1 = Make("ReadyToStrikePlayer1", readyButtons, typeof(Button));
            GameObject ready2 = Make("ReadyToStrikePlayer2", readyButtons, typeof(Button));
            GameObject winScreen = Make("BoardWinScreen", canvas);

            // StandardTouchScript goes on the striker itself. Most of its fields point at objects
            // made above; the labels, messages and progress bars it needs are created under the
            // canvas as they are assigned. The three pocketed messages start hidden, while the
            // wrong-coin message and the foul screen start active.
            StandardTouchScript game = striker.AddComponent<StandardTouchScript>();
            game.player1_Tex = Make("Player1Tex", canvas, typeof(Image)).GetComponent<Image>();
            game.player2_Tex = Make("Player2Tex", canvas, typeof(Image)).GetComponent<Image>();
            // The two sprites carry only a name.
            game.white = new Sprite("white");
            game.black = new Sprite("black");
            game.doneGO = (RectTransform)done.transform;
            game.childStrikerGO = childStriker;
            game.whiteRef = whiteRef;
            game.blackRef = blackRef;
            // coinsCollection holds each coin's Rigidbody in the same order as coinList, so index
            // 18 is the queen's.
            game.coinsCollection = coins.ConvertAll(c => c.GetComponent<Rigidbody>());
            game.coinList = coins;
            game.foulAudioClip = sounds.foulAudioClip;
            game.strikerBorderAudioClip = sounds.striker_border_AudioClip;
            game.strikerCoinAudioClip = sounds.striker_coin_AudioClip;
            game.strikerAudioSource = striker.GetComponent<AudioSource>();
            game.player1DueCountLabel = Make("Player1DueCount", canvas, typeof(Text)).GetComponent<Text>();
            game.player2DueCountLabel = Make("Player2DueCount", canvas, typeof(Text)).GetComponent<Text>();
            game.player1DueCountLabelAsCameraII = Make("Player1DueCountCameraII", canvas, typeof(Text)).GetComponent<Text>();
            game.player2DueCountLabelAsCameraI = Make("Player2DueCountCameraI", canvas, typeof(Text)).GetComponent<Text>();
            game.readyToStrikeText_player1 = Make("ReadyToStrikeTextPlayer1", canvas, typeof(Text));
            game.readyToStrikeText_player2 = Make("ReadyToStrikeTextPlayer2", canvas, typeof(Text));
            game.strikerAlignmentPlayer_1 = Make("StrikerAlignmentPlayer1", canvas, typeof(Button));
            game.strikerAlignmentPlayer_2 = Make("StrikerAlignmentPlayer2", canvas, typeof(Button));
            game.readyToStrikePlayer_1 = ready1;
            game.readyToStrikePlayer_2 = ready2;
            game.firstPlayerCamera = camera1;
            game.secondPlayerCamera = camera2;
            game.coinSetsScreen = coinSets;
            // player1 is the striker object itself.
            game.player1 = striker;
            game.whitePockettedMessageGO = Hidden("WhitePockettedMessage", canvas, typeof(Text));
            game.blackPockettedMessageGO = Hidden("BlackPockettedMessage", canvas, typeof(Text));
            game.queenPockettedMessageGO = Hidden("QueenPockettedMessage", canvas, typeof(Text));
            game.playerFoulScreen = Make("FoulScreen", canvas);
            game.queenGO = queen;
            // The same two player cameras were already given as firstPlayerCamera and
            // secondPlayerCamera.
            game.player1Camera = camera1;
            game.player2Camera = camera2;
            // The coin prefabs are the scene's own first two coins, White1 and Black1, not
            // separate objects.
            game.whiteCoinPrefab = coins[0];
            game.blackCoinPrefab = coins[1];
            game.wrongCoinMessageGO = Make("WrongCoinMessage", canvas, typeof(Text));
            game.coinGO = coinRef;
            game.boardWinScreen = winScreen;
            // The win message is a child of the win screen, so it is active in the hierarchy only
            // while that screen is.
            game.winMessageLabel = Make("WinMessage", winScreen, typeof(Text)).GetComponent<Text>();
            game.progressBarImage = Make("ProgressBarPlayer1", canvas, typeof(Image)).GetComponent<Image>();
            game.progressBarImage_player2 = Make("ProgressBarPlayer2", canvas, typeof(Image)).GetComponent<Image>();

            // The drag script on the child striker gets the striker and the same two ready buttons
            // that StandardTouchScript holds.
            DragStrikerScript drag = childStriker.GetComponent<DragStrikerScript>();
            drag.strikerGO = striker;
            drag.readyToStrikePlayer_1 = ready1;
            drag.readyToStrikePlayer_2 = ready2;

            // GameUIScript gets the coin collection and its BoxCollider, the striker and its
            // child, both player cameras, the coin sets screen and the Done button made above. It
            // also gets its own arrows, messages and alignment texts.
            GameUIScript ui = Make("GameUI", canvas, typeof(GameUIScript)).GetComponent<GameUIScript>();
            ui.coinCollectionGO = collection;
            ui.childStrikerGO = childStriker;
            ui.playerCannotStrikeScreen_player1 = Make("CannotStrikeScreenPlayer1", canvas);
            ui.playerCannotStrikeScreen_player2 = Make("CannotStrikeScreenPlayer2", canvas);
            ui.StrikerGO = striker;
            ui.confirmationScreenGO = confirmation;
            ui.firstPlayerCamera = camera1;
            ui.secondPlayerCamera = camera2;
            ui.coinSetsScreen = coinSets;
            ui.coinCollectionCollider = collection.GetComponent<BoxCollider>();
            ui.doneButtonGO = done;
            ui.strikerAlignmentButtonGO = Make("StrikerAlignmentButton", canvas, typeof(Button));
            ui.readyToStrikeButtonGO = readyButtons;
            ui.yellowArrow = Make("YellowArrow", canvas, typeof(Image));
            ui.redArrow = Make("RedArrow", canvas, typeof(Image));
            ui.greenArrow = Make("GreenArrow", canvas, typeof(Image));
            ui.strikerPlacementMessagePlayer1GO = Make("StrikerPlacementMessagePlayer1", canvas, typeof(Text));
            ui.strikerPlacementMessagePlayer2GO = Make("StrikerPlacementMessagePlayer2", canvas, typeof(Text));
            ui.strikerAlignmentText_player1 = Make("StrikerAlignmentTextPlayer1", canvas, typeof(Text));
            ui.strikerAlignmentText_player2 = Make("StrikerAlignmentTextPlayer2", canvas, typeof(Text));
            // These are the same ready-to-strike text objects StandardTouchScript holds, so both
            // scripts act on one label per player.
            ui.readyToStrikeText_player1 = game.readyToStrikeText_player1;
            ui.readyToStrikeText_player2 = game.readyToStrikeText_player2;

            // The two anchors mark a board-plane rectangle from x -2 to 6 and from z 3 to -3.
            UIViewport viewport = Make("ViewportCamera", null, typeof(Camera), typeof(UIViewport)).GetComponent<UIViewport>();
            viewport.topLeft = Make("TopLeftAnchor", null, new Vector3(-2, 0, 3)).transform;
            viewport.bottomRight = Make("BottomRightAnchor", null, new Vector3(6, 0, -3)).transform;
        }

        /// <summary>A coin: its body, collider, drag gesture, glow (child 0) and Done button (child 1).</summary>
        static GameObject Coin(string name, GameObject collection, Vector3 localPosition, Color color, SoundManager sounds)
        {
            // Every coin, the queen included, gets a Rigidbody, a MeshCollider, a TransformGesture
            // and the tag coins.
            GameObject coin = Make(name, collection, typeof(Rigidbody), typeof(MeshCollider), typeof(TransformGesture));
            coin.tag = "coins";
            // The position is local to the collection, so the collection's offset carries over to
            // every coin.
            coin.transform.localPosition = localPosition;
            coin.transform.localScale = new Vector3(0.3f, 0.05f, 0.3f);
            Paint(coin, color);
            Hidden(name + "Glow", coin, typeof(SpriteRenderer));
            // Only non-queen coins get a CoinUIScript on their Done button.
            if (name == "Queen") Hidden(name + "Done", coin, typeof(Button));
            else Hidden(name + "Done", coin, typeof(Button), typeof(CoinUIScript));
            return coin;
        }
    }
}
