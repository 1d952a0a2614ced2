/*
 * Merges two circles: when a circle whose TransformGesture is in Began or Changed touches another
 * Circle's trigger, both are destroyed and replaced by one copy at the dragged circle's pose.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;

namespace TouchScript.Examples.Colors
{
    /// <summary>
    /// Script attached to circles.
    /// </summary>
    public class Circle : MonoBehaviour
    {
        #region Private variables

        /// <summary>
        /// Destroy runs at the end of the frame, so this flag stops a dying circle from merging
        /// again through later trigger calls.
        /// </summary>
        private bool isDestroyed;

        #endregion

        #region Public methods

        /// <summary>
        /// Destroys this circle.
        /// </summary>
        /// <returns>Original circle color.</returns>
        public Color Kill()
        {
            isDestroyed = true;
            GetComponent<TransformGesture>().Cancel(true, true);
            GetComponent<TransformGesture>().Cancel(true, true);

            var color = GetComponent<Renderer>().sharedMaterial.color;
            Destroy(gameObject);
            return color;
        }

        #endregion

        #region Unity methods

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (isDestroyed) return;

            var gesture = GetComponent<TransformGesture>();
            if (gesture.State != TransformGesture.GestureState.Changed && gesture.State != TransformGesture.GestureState.Began) return;

            var circle = other.GetComponent<Circle>();
            if (!circle) return;

            var newColor = circle.Kill();

            // Scale is the root of the summed squared x scales, so areas add: scales 3 and 4 merge
            // into 5.
            var newScale = Mathf.Sqrt(circle.transform.localScale.x * circle.transform.localScale.x + transform.localScale.x * transform.localScale.x);
            // The merged colour lies halfway between the dragged circle's colour and the colour
            // returned by the other circle.
            var newDesignColor = Color.Lerp(GetComponent<Renderer>().sharedMaterial.color, newColor, .5f);

            var go = Instantiate(gameObject);
            go.transform.SetParent(transform.parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = new Vector3(newScale, newScale, 1);
            // This writes the shared material, so every renderer that uses that same material
            // takes the new colour.
            go.GetComponent<Renderer>().sharedMaterial.color = newDesignColor;

            // The original is killed last, after Instantiate has used it as the template.
            Kill();
        }

        #endregion
    }
}
