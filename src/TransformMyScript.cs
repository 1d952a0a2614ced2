using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves, rotates and scales this object directly from its TransformGesture.
/// </summary>
public class TransformMyScript : MonoBehaviour {

	/// <summary>
	/// Called when the object becomes enabled and active.
	/// </summary>
	void OnEnable()
	{
		// Subscribed on enable and removed on disable, so a disabled object stops following the
		// gesture and the handler is never added twice.
		GetComponent<TransformGesture>().Transformed += OnDrag;
	}

	void OnDrag(object sender, System.EventArgs e) {
		TransformGesture gesture = sender as TransformGesture;

		gesture.ApplyTransform (transform);

	}

	/// <summary>
	/// Called when the object becomes disabled or inactive.
	/// </summary>
	void OnDisable()
	{
		GetComponent<TransformGesture>().Transformed -= OnDrag;
	}

}
