using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it use a specific part of the screen.
/// Although it doesn't technically viewport the camera, it has pretty much the same effect.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Normalised viewport rect. Screen y grows upward, so br.y is the bottom edge.
				// Example: on a 1000x1000 screen, tl (100,500) and br (300,200) give (0.1, 0.2,
				// 0.2, 0.3).
				Rect uiRect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				// Orthographic size follows the rect height, so content keeps its scale as the
				// area resizes.
				float halfSize = fullSize * uiRect.height;

				if (uiRect != mCam.rect) mCam.rect = uiRect;
				if (mCam.orthographicSize != halfSize) mCam.orthographicSize = halfSize;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
