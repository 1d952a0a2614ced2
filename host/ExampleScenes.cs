/*
 * Builds the TouchScript example scenes in code, handing each example script the objects and
 * settings it reads. Most start with a shared main camera 10 units up. Cube instead makes two
 * cameras whose layer masks split layer 8 between them. Cube and Colors keep their prefab objects
 * under an inactive Prefabs root.
 */
using System.Collections.Generic;
using TouchScript.Behaviors.Visualizer;
using TouchScript.Examples.Checkers;
using TouchScript.Examples.Colors;
using TouchScript.Examples.Cube;
using TouchScript.Examples.Multiuser;
using TouchScript.Examples.Photos;
using TouchScript.Examples.UI;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using static CarromHost.Scene;

namespace CarromHost
{
    /// <summary>The six TouchScript example scenes, each with what its script expects.</summary>
    static class ExampleScenes
    {
        static void MainCamera()
        {
            Make("Main Camera", null, new Vector3(0, 10, 0), typeof(Camera), typeof(CameraLayer)).tag = "MainCamera";
        }

        public static void Photos()
        {
            MainCamera();
            GameObject container = Make("Container", null, typeof(Container));
            // The three photos sit at x -2, 0 and 2 (i*2-4).
            for (int i = 1; i <= 3; i++)
                Make("Photo" + i, container, new Vector3(i * 2 - 4, 0, 0), typeof(Image), typeof(BoxCollider), typeof(PressGesture), typeof(TransformGesture));
        }

        public static void UI()
        {
            MainCamera();
            Make("Image", null, typeof(Image), typeof(SetColor)).GetComponent<SetColor>().Colors = new List<Color> { Color.red, Color.green, Color.blue };
        }

        public static void Multiuser()
        {
            MainCamera();
            GameObject logo = Make("Logo", null, typeof(BoxCollider), typeof(TapGesture), typeof(Logo));
            logo.transform.localScale = new Vector3(4, 1, 4);
            Paint(logo, Color.white);
        }

        public static void Cube()
        {
            // The scene camera's layer takes every layer except 8, and the texture camera's layer
            // takes only layer 8. The surface below, on layer 8, is therefore reached only through
            // the texture camera.
            Make("Scene Camera", null, typeof(Camera), typeof(CameraLayer)).GetComponent<CameraLayer>().LayerMask = ~(1 << 8);
            GameObject textureCamera = Make("Camera", null, typeof(Camera), typeof(CameraLayer));
            textureCamera.GetComponent<CameraLayer>().LayerMask = 1 << 8;

            GameObject cube = Make("Cube", null, typeof(BoxCollider), typeof(MetaGesture), typeof(RedirectInput));
            cube.transform.localScale = new Vector3(4, 4, 4);
            Paint(cube, Color.white);

            // What the render texture shows: a 512 by 512 pixel surface at the screen's corner.
            GameObject surface = Make("Texture Surface", null, new Vector3(-7.68f, 0, -2.88f), typeof(BoxCollider), typeof(PressGesture));
            surface.layer = 8;
            surface.transform.localScale = new Vector3(10.24f, 1, 10.24f);

            // The layer delegate links the cube's RedirectInput to the texture camera's layer.
            GameObject scene = Make("Scene", null, typeof(LayerDelegate), typeof(Init));
            LayerDelegate layerDelegate = scene.GetComponent<LayerDelegate>();
            layerDelegate.Source = cube.GetComponent<RedirectInput>();
            layerDelegate.RenderTextureLayer = textureCamera.GetComponent<CameraLayer>();

            GameObject prefabs = Hidden("Prefabs", null);
            // The touch proxy sits under the inactive Prefabs object and serves as the
            // visualizer's cursor prefab.
            Make("TouchVisualizer", null, typeof(TouchVisualizer)).GetComponent<TouchVisualizer>().CursorPrefab = Make("Touch Proxy", prefabs, typeof(CustomTouchProxy)).GetComponent<CustomTouchProxy>();
        }

        public static void Colors()
        {
            MainCamera();
            GameObject prefabs = Hidden("Prefabs", null);
            // The circle template lives under the inactive Prefabs root; the Colors script gets
            // its transform as Prefab.
            GameObject circle = Make("Circle", prefabs, typeof(Collider2D), typeof(TransformGesture), typeof(Circle));
            Paint(circle, Color.white);
            TouchScript.Examples.Colors.Colors colors = Make("Colors", null, typeof(TouchScript.Examples.Colors.Colors)).GetComponent<TouchScript.Examples.Colors.Colors>();
            colors.Prefab = circle.transform;
            // The container is made as a child of the Colors object.
            Make("Container", colors.gameObject);
        }

        public static void Checkers()
        {
            MainCamera();
            // The board's PinnedTransformGesture turns it about its own position.
            GameObject board = Make("Board", null, typeof(BoxCollider), typeof(PinnedTransformGesture), typeof(Board));
            board.transform.localScale = new Vector3(8, 1, 8);
        }
    }
}
