// Stand-in for the TouchScript library's gestures: they recognise the touches that reach them and
// move transforms by what the fingers did, through the one fixed top-down camera projection.
using System;
using System.Collections.Generic;
using TouchScript.Hit;
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Possible, Began, Changed, Ended, Cancelled }

        public GestureState State { get; protected set; }
        protected List<TouchPoint> activeTouches = new List<TouchPoint>();
        Vector2 lastScreenPosition;

        /// <summary>The centre of the gesture's touches.</summary>
        public Vector2 ScreenPosition
        {
            get
            {
                if (activeTouches.Count == 0) return lastScreenPosition;
                Vector2 sum = new Vector2(0, 0);
                foreach (TouchPoint t in activeTouches) sum = sum + t.Position;
                return lastScreenPosition = sum * (1f / activeTouches.Count);
            }
        }

        public void Cancel(bool cancelTouches, bool returnTouches)
        {
            if (State == GestureState.Began || State == GestureState.Changed) State = GestureState.Cancelled;
            if (!cancelTouches) return;
            foreach (TouchPoint touch in activeTouches.ToArray())
            {
                if (touch.InputSource != null) touch.InputSource.CancelTouch(touch, returnTouches);
                else TouchManager.CancelTouch(touch, returnTouches);
            }
        }

        internal void Began(TouchPoint touch)
        {
            if (activeTouches.Count == 0) State = GestureState.Possible;
            activeTouches.Add(touch);
            touchBegan(touch);
        }

        internal void Moved(TouchPoint touch) { if (activeTouches.Contains(touch)) touchMoved(touch); }

        internal void Ended(TouchPoint touch, bool cancelled)
        {
            if (!activeTouches.Contains(touch)) return;
            lastScreenPosition = ScreenPosition;
            activeTouches.Remove(touch);
            touchEnded(touch, cancelled);
            if (activeTouches.Count == 0 && (State == GestureState.Began || State == GestureState.Changed)) State = cancelled ? GestureState.Cancelled : GestureState.Ended;
        }

        protected void Fire<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler == null) return;
            try { handler(this, args); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal virtual void touchBegan(TouchPoint touch) { }
        internal virtual void touchMoved(TouchPoint touch) { }
        internal virtual void touchEnded(TouchPoint touch, bool cancelled) { }

        internal override void Cloned()
        {
            base.Cloned();
            activeTouches = new List<TouchPoint>();
            State = GestureState.Possible;
        }

        public override string Describe() { return "state " + State + (enabled ? "" : " disabled"); }
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;
        internal override void touchBegan(TouchPoint touch) { if (activeTouches.Count == 1) Fire(Pressed, EventArgs.Empty); }
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;
        internal override void touchEnded(TouchPoint touch, bool cancelled) { if (activeTouches.Count == 0 && !cancelled) Fire(Released, EventArgs.Empty); }
    }

    public class TapGesture : Gesture
    {
        /// <summary>A tap is shorter than this many seconds and moves less than this many pixels.</summary>
        const float TimeLimit = 0.5f, DistanceLimit = 20;

        public event EventHandler<EventArgs> Tapped;

        internal override void touchEnded(TouchPoint touch, bool cancelled)
        {
            if (activeTouches.Count == 0 && !cancelled && Time.time - touch.BeganAt < TimeLimit && (touch.Position - touch.BeganPosition).magnitude < DistanceLimit)
                Fire(Tapped, EventArgs.Empty);
        }
    }

    /// <summary>
    /// In this stub FlickGesture has no event and never recognises anything, unlike TouchScript's,
    /// which fires Flicked after a quick swipe.
    /// </summary>
    public class FlickGesture : Gesture { }

    public class TransformGestureBase : Gesture
    {
        public event EventHandler<EventArgs> Transformed;
        public Vector3 DeltaPosition { get; protected set; }
        public float DeltaRotation { get; protected set; }
        public float DeltaScale { get; protected set; }
        /// <summary>
        /// In this stub the axis is fixed to world up, so every rotation turns about the vertical.
        /// In TouchScript the axis comes from the gesture's projection.
        /// </summary>
        public Vector3 RotationAxis { get { return Vector3.up; } }
        protected Vector3 centre;

        /// <summary>Applies the last change: moves by DeltaPosition, then turns and scales about the touches' centre.</summary>
        public void ApplyTransform(Transform target)
        {
            target.position = target.position + DeltaPosition;
            Quaternion turn = Quaternion.AngleAxis(DeltaRotation, RotationAxis);
            target.position = centre + turn * (target.position - centre) * DeltaScale;
            target.rotation = turn * target.rotation;
            target.localScale = target.localScale * DeltaScale;
        }

        protected void Change(Vector3 position, float rotation, float scale, Vector3 about)
        {
            DeltaPosition = position;
            DeltaRotation = rotation;
            DeltaScale = scale;
            centre = about;
            State = State == GestureState.Possible ? GestureState.Began : GestureState.Changed;
            Fire(Transformed, EventArgs.Empty);
        }

        /// <summary>The screen angle in degrees from one point to another.</summary>
        protected static float Angle(Vector2 from, Vector2 to) { return (float)(Math.Atan2(to.y - from.y, to.x - from.x) * 180 / Math.PI); }

        /// <summary>Screen angles run anticlockwise; a turn about the up axis seen from above runs clockwise.</summary>
        protected static float Turn(float before, float after)
        {
            float d = after - before;
            while (d > 180) d -= 360;
            while (d < -180) d += 360;
            return -d;
        }
    }

    public class TransformGesture : TransformGestureBase
    {
        internal override void touchMoved(TouchPoint touch)
        {
            if (activeTouches.Count == 1)
            {
                Vector3 now = Camera.Unproject(touch.Position);
                Change(now - Camera.Unproject(touch.PreviousPosition), 0, 1, now);
                return;
            }
            TouchPoint other = activeTouches[activeTouches[0] == touch ? 1 : 0];
            Vector2 before = touch.PreviousPosition, after = touch.Position, fixedPoint = other.Position;
            Vector3 oldCentre = Camera.Unproject((before + fixedPoint) * 0.5f), newCentre = Camera.Unproject((after + fixedPoint) * 0.5f);
            float oldSpan = (before - fixedPoint).magnitude, newSpan = (after - fixedPoint).magnitude;
            Change(newCentre - oldCentre, Turn(Angle(fixedPoint, before), Angle(fixedPoint, after)), oldSpan > 0 ? newSpan / oldSpan : 1, newCentre);
        }
    }

    public class PinnedTransformGesture : TransformGestureBase
    {
        internal override void touchMoved(TouchPoint touch)
        {
            Vector2 pivot = Camera.Project(transform.position);
            Change(Vector3.zero, Turn(Angle(pivot, touch.PreviousPosition), Angle(pivot, touch.Position)), 1, transform.position);
        }
    }

    public class MetaGestureEventArgs : EventArgs
    {
        public TouchPoint Touch { get; private set; }
        public MetaGestureEventArgs(TouchPoint touch) { Touch = touch; }
    }

    public class MetaGesture : Gesture
    {
        public event EventHandler<MetaGestureEventArgs> TouchBegan, TouchMoved, TouchEnded, TouchCancelled;

        internal override void touchBegan(TouchPoint touch) { Fire(TouchBegan, new MetaGestureEventArgs(touch)); }
        internal override void touchMoved(TouchPoint touch) { Fire(TouchMoved, new MetaGestureEventArgs(touch)); }
        internal override void touchEnded(TouchPoint touch, bool cancelled) { Fire(cancelled ? TouchCancelled : TouchEnded, new MetaGestureEventArgs(touch)); }

        /// <summary>Whether a screen point lies on this object, with the hit's texture coordinate.</summary>
        public bool GetTargetHitResult(Vector2 position, out TouchHit hit)
        {
            Vector2 uv = CameraLayer.TextureCoord(gameObject, position);
            hit = new TouchHit { RaycastHit = new RaycastHit { textureCoord = uv } };
            return CameraLayer.OnSquare(uv);
        }
    }
}
