/*
 * Runs each TouchScript example scene through a Play, which starts the scene on the host, feeds it
 * typed command lines such as click, touch, move, release, cancel and trigger, and returns what
 * those lines printed. Each test starts its own scene, looks objects up again by name, then checks
 * transforms, colours, layer delegates and printed touch lines after each step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TouchScript.Examples.Cube;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CarromTests
{
    /// <summary>The six TouchScript example scenes.</summary>
    public class ExampleTests
    {
        [Fact]
        public void PhotosAddCopiesAPhotoAndAPressedPhotoComesToTheFront()
        {
            Play play = new Play("Photos");
            Transform container = Play.Object("Container").transform;
            // One click on Add should leave four children, with the new copy last at index 3,
            // named after one of the three photos with Unity's (Clone) suffix and placed within
            // -250 to 249 on both local axes.
            play.Run("click Container Add");
            Assert.Equal(4, container.childCount);
            Transform copy = container.GetChild(3);
            Assert.Matches("^Photo[123]\\(Clone\\)$", copy.name);
            Assert.InRange(copy.localPosition.x, -250, 249);
            Assert.InRange(copy.localPosition.y, -250, 249);

            // Coming to the front is checked through sibling order, because in a UI container the
            // last child is drawn over the others.
            play.Run("touch 1 Photo1 540 400", "release 1");
            Assert.Equal("Photo1", container.GetChild(3).name);
            // The clone's name is quoted so it reaches the host as one argument, and pressing it
            // must move that same Transform to the last index.
            play.Run("touch 2 \"" + copy.name + "\" 0 0", "release 2");
            Assert.Equal(copy, container.GetChild(3));
        }

        [Fact]
        public void UISetColoursTheImageAndAnIndexPastTheListIsReported()
        {
            Play play = new Play("UI");
            // Set takes an index into a colour list: 1 gives green and 2 blue. The host prints an
            // exception thrown by 3 as an error line instead of failing the test, and the later
            // Set 2 shows the scene still responds.
            play.Run("click Image Set 1");
            Assert.Equal(Color.green, Play.Get<Image>("Image").color);
            Assert.Contains("error: ArgumentOutOfRangeException", play.Run("click Image Set 3"));
            play.Run("click Image Set 2");
            Assert.Equal(Color.blue, Play.Get<Image>("Image").color);
        }

        [Fact]
        public void EveryTapGivesTheLogoAnotherColour()
        {
            Play play = new Play("Multiuser");
            Renderer logo = Play.Get<Renderer>("Logo");
            // Each of forty taps is compared only with the colour just before it, so a colour may
            // come back later but never twice in a row.
            for (int i = 0; i < 40; i++)
            {
                Color before = logo.material.color;
                play.Run("touch 1 Logo 640 400", "release 1");
                Assert.NotEqual(before, logo.material.color);
            }
        }

        [Fact]
        public void CubeRedirectsTouchesToTheRenderTextureLayer()
        {
            Play play = new Play("Cube");
            // Both camera layers must hand their hits to the one LayerDelegate on the Scene
            // object.
            LayerDelegate layerDelegate = Play.Get<LayerDelegate>("Scene");
            Assert.Same(layerDelegate, Play.Get<CameraLayer>("Scene Camera").Delegate);
            Assert.Same(layerDelegate, Play.Get<CameraLayer>("Camera").Delegate);

            // A touch on the cube at (690, 400) is expected to print its own hit on the Scene
            // Camera layer and then a second touch, with its own id, at (384, 256) on the Texture
            // Surface of the Camera layer. That id is read from the printed line.
            string printed = play.Run("touch 1 Cube 690 400");
            Assert.Contains("touch 1 (690, 400) layer Scene Camera object Cube", printed);
            string id = Regex.Match(printed, "touch (\\d+) \\(384, 256\\) layer Camera object Texture Surface").Groups[1].Value;
            Assert.NotEqual("", id);
            // Proxies are named by touch id: the real touch's proxy is shown and the redirected
            // one's is hidden.
            Assert.True(Play.Object("Touch Proxy 1").activeSelf);
            Assert.False(Play.Object("Touch Proxy " + id).activeSelf);

            // Moving the real touch by (-100, -50) pixels must move the redirected touch as well,
            // so its proxy ends at (-10.24, 0, -5.44).
            play.Run("move 1 590 350");
            Assert.Equal(new Vector3(-10.24f, 0, -5.44f), Play.Object("Touch Proxy " + id).transform.position);
            play.Run("release 1");
            // Releasing the real touch must also end the redirected one, leaving the visualizer
            // with no children.
            Assert.Equal(0, Play.Object("TouchVisualizer").transform.childCount);

            // A second press at another spot maps to (192, 320) on the texture and must print no
            // error, so redirection still works after the first touch has ended.
            printed = play.Run("touch 1 Cube 615 425");
            Assert.Matches("touch \\d+ \\(192, 320\\) layer Camera object Texture Surface", printed);
            Assert.DoesNotContain("error", printed);
            play.Run("release 1");
            Assert.Equal(0, Play.Object("TouchVisualizer").transform.childCount);

            // Cancelling instead of releasing must clean up the same way.
            play.Run("touch 2 Cube 640 400", "cancel 2");
            Assert.Equal(0, Play.Object("TouchVisualizer").transform.childCount);
        }

        [Fact]
        public void ATouchFromTheRedirectItselfIsNotRedirectedAgain()
        {
            Play play = new Play("Cube");
            // The cube is moved and the Camera layer's mask is set to -1, which covers all layers,
            // so the redirected touch lands on the cube itself. Exactly two printed touch lines
            // show that it was not redirected a third time.
            Play.Object("Cube").transform.position = new Vector3(-4.56f, 0, 0.24f);
            Play.Get<CameraLayer>("Camera").LayerMask = -1;
            string printed = play.Run("touch 1 Cube 500 500");
            Assert.Contains("layer Camera object Cube", printed);
            Assert.Equal(2, Regex.Matches(printed, "^touch ", RegexOptions.Multiline).Count);
        }

        [Fact]
        public void ColorsScattersCirclesAndADraggedCircleMergesWithAnother()
        {
            Play play = new Play("Colors");
            Transform container = Play.Object("Container").transform;
            // Ten circles are spawned at start, each within -100 to 99 on x.
            Assert.Equal(10, container.childCount);
            Assert.All(Enumerable.Range(0, 10).Select(container.GetChild), c => Assert.InRange(c.localPosition.x, -100, 99));
            Color first = Play.Get<Renderer>("Circle(Clone)#1").sharedMaterial.color;
            Color second = Play.Get<Renderer>("Circle(Clone)#2").sharedMaterial.color;

            // A trigger between two circles that nobody holds must merge nothing.
            play.Run("trigger Circle(Clone)#1 Circle(Clone)#2 enter");
            Assert.Equal(10, container.childCount);

            // With circle 1 held and moved, the same trigger merges the pair into a clone of a
            // clone and leaves nine children. A scale of sqrt(2) on x and y gives 2 times the area
            // of a scale-1 circle, and the colour is the halfway blend of the two.
            play.Run("touch 1 Circle(Clone)#1 0 0", "move 1 10 10", "trigger Circle(Clone)#1 Circle(Clone)#2 enter");
            Assert.Equal(9, container.childCount);
            GameObject merged = Play.Object("Circle(Clone)(Clone)");
            Assert.Equal(new Vector3(Mathf.Sqrt(2), Mathf.Sqrt(2), 1), merged.transform.localScale);
            Assert.Equal(Color.Lerp(first, second, 0.5f), merged.GetComponent<Renderer>().sharedMaterial.color);
        }

        [Fact]
        public void TurningATouchAboutTheCheckersBoardTurnsIt()
        {
            Play play = new Play("Checkers");
            // Both points lie 100 px from (640, 400), a quarter turn apart, and the board's yaw is
            // expected at 270 degrees, compared to two decimal places.
            play.Run("touch 1 Board 740 400", "move 1 640 500");
            Assert.Equal(270, Play.Object("Board").transform.localRotation.eulerAngles.y, 2);
        }
    }
}
