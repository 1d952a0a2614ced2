/*
 * Turns touches that land on this object into touches of its own input source. For each touch from
 * another source that the attached MetaGesture reports, it begins a new touch at the hit's texture
 * coordinate scaled to Width by Height. The map dictionary links the source touch id to the id of
 * the touch it began, and the move, end and cancel handlers use that link to forward the matching
 * call. Touches whose source is this object are skipped, so redirected touches are never
 * redirected again. Handlers are hooked only when a MetaGesture sits on the same object.
 */
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.InputSources;
using UnityEngine;

namespace TouchScript.Examples.Cube
{
    /// <summary>
    /// Takes touches performed on a surface and redirects them to a different surface.
    /// </summary>
    public class RedirectInput : InputSource
    {
        #region Public variables

        /// <summary>
        /// Width of the target surface.
        /// </summary>
        public int Width = 512;

        /// <summary>
        /// Height of the target surface.
        /// </summary>
        public int Height = 512;

        #endregion

        #region Private variables

        /// <summary>
        /// Source to target touch mapping.
        /// </summary>
        private Dictionary<int, int> map = new Dictionary<int, int>();

        /// <summary>
        /// Gesture which detects touches.
        /// </summary>
        private MetaGesture gesture;

        #endregion

        #region Postprocessor

        /// <inheritdoc />
        public override void CancelTouch(TouchPoint touch, bool @return)
        {
            base.CancelTouch(touch, @return);
            // Any entry under this id is removed before the optional restart, so the Add below
            // never meets an existing key.
            map.Remove(touch.Id);

            // When the touch is returned, it is begun again under a new id, but only if the
            // gesture still finds a hit at the touch's current position.
            if (@return)
            {
                TouchScript.Hit.TouchHit hit;
                if (!gesture.GetTargetHitResult(touch.Position, out hit)) return;

                map.Add(touch.Id, beginTouch(processCoords(hit.RaycastHit.textureCoord), touch.Tags, true).Id);
            }
        }

        #endregion

        #region Unity Methods

        protected override void OnEnable()
        {
            base.OnEnable();

            gesture = GetComponent<MetaGesture>();
            if (gesture)
            {
                gesture.TouchBegan += touchBeganHandler;
                gesture.TouchMoved += touchMovedhandler;
                gesture.TouchCancelled += touchCancelledhandler;
                gesture.TouchEnded += touchEndedHandler;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (gesture)
            {
                gesture.TouchBegan -= touchBeganHandler;
                gesture.TouchMoved -= touchMovedhandler;
                gesture.TouchCancelled -= touchCancelledhandler;
                gesture.TouchEnded -= touchEndedHandler;
            }
        }

        #endregion

        #region Private functions

        private Vector2 processCoords(Vector2 value)
        {
            // Texture coordinates run from 0 to 1, so a hit at (0.25, 0.5) on a 512 by 512 target
            // becomes (128, 256).
            return new Vector2(value.x * Width, value.y * Height);
        }

        private void touchBeganHandler(object sender, MetaGestureEventArgs metaGestureEventArgs)
        {
            var touch = metaGestureEventArgs.Touch;
            if (touch.InputSource == this) return;

            // The first position comes from the hit stored on the touch; later moves raycast again
            // at the current position.
            map.Add(touch.Id, beginTouch(processCoords(touch.Hit.RaycastHit.textureCoord), touch.Tags, true).Id);
        }

        private void touchMovedhandler(object sender, MetaGestureEventArgs metaGestureEventArgs)
        {
            var touch = metaGestureEventArgs.Touch;
            if (touch.InputSource == this) return;

            int newID;
            // Touches that have no entry in the map are ignored.
            if (!map.TryGetValue(touch.Id, out newID)) return;

            TouchScript.Hit.TouchHit hit;
            // A move that leaves the target surface is dropped, so the redirected touch stays at
            // its last position.
            if (!gesture.GetTargetHitResult(touch.Position, out hit)) return;

            moveTouch(newID, processCoords(hit.RaycastHit.textureCoord));
        }

        private void touchEndedHandler(object sender, MetaGestureEventArgs metaGestureEventArgs)
        {
            var touch = metaGestureEventArgs.Touch;
            if (touch.InputSource == this) return;

            int newID;
            if (map.TryGetValue(touch.Id, out newID))
                endTouch(newID);
            // Remove is called even when no entry exists; in that case it does nothing.
            map.Remove(touch.Id);
        }

        private void touchCancelledhandler(object sender, MetaGestureEventArgs metaGestureEventArgs)
        {
            var touch = metaGestureEventArgs.Touch;
            if (touch.InputSource == this) return;

            int newID;
            if (map.TryGetValue(touch.Id, out newID))
                cancelTouch(newID);
            map.Remove(touch.Id);
        }

        #endregion
    }
}
