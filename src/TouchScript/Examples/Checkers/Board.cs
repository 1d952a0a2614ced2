/*
 * Spins the board with a PinnedTransformGesture: each Transformed event multiplies that step's
 * rotation delta into the local rotation so turns add up, with the handler attached on enable and
 * removed on disable.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;

namespace TouchScript.Examples.Checkers
{
	public class Board : MonoBehaviour
	{

		#region Private functions

		private PinnedTransformGesture gesture;

		private void OnEnable()
		{
			gesture = GetComponent<PinnedTransformGesture>();
			gesture.Transformed += transformedHandler;
		}

		private void OnDisable()
		{
			gesture.Transformed -= transformedHandler;
		}

		private void transformedHandler(object sender, System.EventArgs e)
		{
			transform.localRotation *= Quaternion.AngleAxis(gesture.DeltaRotation, gesture.RotationAxis);
		}

		#endregion
	}
}
