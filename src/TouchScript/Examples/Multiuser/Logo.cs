/*
 * Gives the logo a new random colour from a fixed six-colour palette on each tap of its
 * TapGesture, subscribing on enable and unsubscribing on disable.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

namespace TouchScript.Examples.Multiuser
{
    /// <summary>
    /// Logo which changes color when tapped.
    /// </summary>
    public class Logo : MonoBehaviour
    {
        #region Private variables

        private static Color[] COLORS = new Color[] { Color.yellow, Color.red, Color.magenta, Color.green, Color.cyan, Color.blue };

        #endregion

        #region Unity methods

        private void OnEnable()
        {
            GetComponent<TapGesture>().Tapped += tappedHandler;
        }

        private void OnDisable()
        {
            GetComponent<TapGesture>().Tapped -= tappedHandler;
        }

        #endregion

        #region Private functions

        private void changeColor()
        {
            var color = COLORS[UnityEngine.Random.Range(0, COLORS.Length)];
            // Draws again until the pick differs from the current colour, so every tap changes it;
            // when the current colour is in the palette, each draw repeats with chance one in six.
            while (color == GetComponent<Renderer>().material.color)
            {
                color = COLORS[UnityEngine.Random.Range(0, COLORS.Length)];
            }
            GetComponent<Renderer>().material.color = color;
        }

        private void tappedHandler(object sender, EventArgs eventArgs)
        {
            changeColor();
        }

        #endregion
    }
}
