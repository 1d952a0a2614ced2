using UnityEngine;
using TouchScript.Behaviors.Visualizer;

namespace TouchScript.Examples.Cube
{
    /// <summary>
    /// Custom <see cref="TouchProxy"/> implementation which displays touches differently if they're coming from a redirected input.
    /// </summary>
    public class CustomTouchProxy : TouchProxy
    {
        #region Protected methods

        /// <inheritdoc />
        protected override void updateOnce(TouchPoint touch)
        {
            // Touches from a RedirectInput are hidden, so only the real touch is drawn, not its
            // redirected copy.
            if (touch.InputSource is RedirectInput) Hide();

            base.updateOnce(touch);
        }

        #endregion
    }
}
