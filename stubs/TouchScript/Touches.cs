// Stand-in for the TouchScript library's touch routing: touches begun by the host on a named object
// or by an InputSource, taken by the first camera layer whose delegate and layer mask accept them,
// and handed to the gestures on the hit object and its ancestors, nearest first.
using System;
using System.Collections.Generic;
using TouchScript.Behaviors.Visualizer;
using TouchScript.Gestures;
using TouchScript.Hit;
using TouchScript.InputSources;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TouchScript
{
    public class Tags { }

    public class TouchPoint
    {
        public int Id { get; internal set; }
        public Vector2 Position { get; internal set; }
        public Vector2 PreviousPosition { get; internal set; }
        public InputSource InputSource { get; internal set; }
        public Tags Tags { get; internal set; }
        public TouchHit Hit { get; internal set; }
        /// <summary>The touch that began again in this one's place after a cancel with return.</summary>
        public TouchPoint Replacement { get; internal set; }
        /// <summary>The trace's name: the host's typed finger number, else the id.</summary>
        internal string Name;
        internal GameObject Target;
        internal float BeganAt;
        internal Vector2 BeganPosition;
        internal List<Gesture> Gestures = new List<Gesture>();
    }

    public class TouchManager : MonoBehaviour
    {
        /// <summary>Receives OnTouchesBegan for every touch that begins.</summary>
        public GameObject SendMessageTarget;

        static Dictionary<int, TouchPoint> touches = new Dictionary<int, TouchPoint>();
        static int nextId = 100;

        /// <summary>Begins a touch with a fresh id on a named object (host) or, with target null, at a point hit-tested by the layer.</summary>
        public static TouchPoint BeginTouch(string name, GameObject target, Vector2 position, InputSource source, Tags tags)
        {
            int id = nextId++;
            TouchPoint touch = new TouchPoint { Id = id, Name = name ?? id.ToString(), Position = position, PreviousPosition = position, BeganPosition = position, InputSource = source, Tags = tags ?? new Tags(), BeganAt = Time.time };
            touches[id] = touch;
            string taken = "none";
            foreach (CameraLayer layer in Layers())
            {
                if (layer.Delegate != null && !layer.Delegate.ShouldReceiveTouch(layer, touch)) continue;
                GameObject hit = target != null ? (layer.Sees(target) ? target : null) : layer.HitTest(position);
                if (hit == null) continue;
                touch.Target = hit;
                touch.Hit = new TouchHit { RaycastHit = new RaycastHit { textureCoord = CameraLayer.TextureCoord(hit, position) } };
                taken = "layer " + layer.name + " object " + hit.name;
                break;
            }
            Debug.Log("touch " + touch.Name + " " + position + " " + taken);
            for (Transform t = touch.Target == null ? null : touch.Target.transform; t != null; t = t.parent)
                if (CameraLayer.TakesTouches(t.gameObject))
                    foreach (Gesture g in t.gameObject.GetComponents<Gesture>())
                        if (g.enabled) touch.Gestures.Add(g);
            foreach (TouchManager manager in All<TouchManager>())
                if (manager.SendMessageTarget != null) manager.SendMessageTarget.SendMessage("OnTouchesBegan", new List<TouchPoint> { touch });
            foreach (TouchVisualizer v in All<TouchVisualizer>()) v.Began(touch);
            foreach (Gesture g in touch.Gestures.ToArray()) g.Began(touch);
            return touch;
        }

        public static bool MoveTouch(int id, Vector2 position)
        {
            TouchPoint touch;
            if (!touches.TryGetValue(id, out touch)) return false;
            touch.PreviousPosition = touch.Position;
            touch.Position = position;
            foreach (TouchVisualizer v in All<TouchVisualizer>()) v.Moved(touch);
            foreach (Gesture g in touch.Gestures.ToArray()) g.Moved(touch);
            return true;
        }

        public static bool EndTouch(int id, bool cancelled)
        {
            TouchPoint touch;
            if (!touches.TryGetValue(id, out touch)) return false;
            touches.Remove(id);
            foreach (TouchVisualizer v in All<TouchVisualizer>()) v.Ended(touch);
            foreach (Gesture g in touch.Gestures.ToArray()) g.Ended(touch, cancelled);
            return true;
        }

        /// <summary>Cancels a touch; with return, the same finger begins again where it is, as a new touch.</summary>
        internal static void CancelTouch(TouchPoint touch, bool @return)
        {
            if (EndTouch(touch.Id, true) && @return)
                touch.Replacement = BeginTouch(touch.InputSource == null ? touch.Name : null, touch.Target, touch.Position, touch.InputSource, touch.Tags);
        }

        /// <summary>Forgets every touch, as a scene load does.</summary>
        internal static void Clear() { touches.Clear(); }

        static List<CameraLayer> Layers()
        {
            List<CameraLayer> layers = All<CameraLayer>();
            layers.RemoveAll(l => !l.enabled);
            return layers;
        }

        internal static List<T> All<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneManager.Objects.ToArray())
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found;
        }
    }
}

namespace TouchScript.Hit
{
    public struct TouchHit
    {
        public RaycastHit RaycastHit;
    }
}

namespace TouchScript.Layers
{
    public interface ILayerDelegate
    {
        bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch);
    }

    public class TouchLayer : MonoBehaviour
    {
        public ILayerDelegate Delegate;
    }

    public class CameraLayer : TouchLayer
    {
        public LayerMask LayerMask = -1;

        internal bool Sees(GameObject go) { return (LayerMask.value & (1 << go.layer)) != 0 && TakesTouches(go); }

        /// <summary>An active object takes touches unless it has colliders and all are disabled.</summary>
        internal static bool TakesTouches(GameObject go)
        {
            List<Behaviour> colliders = Colliders(go);
            return go.activeInHierarchy && (colliders.Count == 0 || colliders.Exists(c => c.enabled));
        }

        static List<Behaviour> Colliders(GameObject go) { return go.GetComponents<Behaviour>().FindAll(c => c is Collider || c is Collider2D); }

        /// <summary>The object under a screen point: the smallest one this layer sees with an enabled collider there.</summary>
        internal GameObject HitTest(Vector2 point)
        {
            GameObject best = null;
            float bestArea = float.MaxValue;
            foreach (GameObject go in SceneManager.Objects)
            {
                Vector2 uv = TextureCoord(go, point);
                Vector3 size = go.transform.lossyScale;
                bool collider = Colliders(go).Exists(c => c.enabled);
                if (!collider || !Sees(go) || !OnSquare(uv) || size.x * size.z >= bestArea) continue;
                best = go;
                bestArea = size.x * size.z;
            }
            return best;
        }

        /// <summary>Whether a texture coordinate lies on the object's square.</summary>
        internal static bool OnSquare(Vector2 uv) { return uv.x >= 0 && uv.x <= 1 && uv.y >= 0 && uv.y <= 1; }

        /// <summary>A plain texture coordinate: where the point lies on the object's square seen from above, 0 to 1 across.</summary>
        internal static Vector2 TextureCoord(GameObject go, Vector2 point)
        {
            Vector3 centre = Camera.Project(go.transform.position), size = go.transform.lossyScale * Camera.PixelsPerUnit;
            return new Vector2((point.x - centre.x) / size.x + 0.5f, (point.y - centre.y) / size.z + 0.5f);
        }
    }
}

namespace TouchScript.InputSources
{
    public class InputSource : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }

        public virtual void CancelTouch(TouchPoint touch, bool @return) { TouchManager.CancelTouch(touch, @return); }

        protected TouchPoint beginTouch(Vector2 position, Tags tags, bool canRemap) { return TouchManager.BeginTouch(null, null, position, this, tags); }
        protected void moveTouch(int id, Vector2 position) { TouchManager.MoveTouch(id, position); }
        protected void endTouch(int id) { TouchManager.EndTouch(id, false); }
        protected void cancelTouch(int id) { TouchManager.EndTouch(id, true); }
    }
}
