/*
 * Fits this camera's viewport rectangle to the screen area between two world-space markers as seen
 * by a source camera, and sets its orthographic size from that rectangle's height. Start caches
 * this camera and falls back to the main camera when no source is assigned. LateUpdate then
 * recomputes the rectangle every frame, in edit mode as well, so the viewport keeps following the
 * markers.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent( typeof( Camera ) )]
[AddComponentMenu( "NGUI/UI/Viewport Camera" )]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to draw the UI.
	/// </summary>

	public Camera sourceCamera;
	
	/// <summary>
	/// Optional target that defines the top left corner within the source camera's viewport.
	/// </summary>
	
	public Transform topLeft;
	
	/// <summary>
	/// Optional target that defines the bottom right corner within the source camera's viewport.
	/// </summary>
	
	public Transform bottomRight;
	
	/// <summary>
	/// Multiplier applied to the viewport height to get the orthographic size.
	/// </summary>

	public float fullSize = 1f;
	
	Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rectangle.
	/// </summary>

	void LateUpdate ()
	{
		// Without both markers the camera keeps whatever rect it already has.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 mTopLeft = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 mBotRight = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so bottom-right's y is the lower edge. On a 1000x500 screen,
			// with topLeft at (100,400) and bottomRight at (600,150), this gives x 0.1, y 0.3,
			// width 0.5 and height 0.5.
			Rect rect = new Rect(mTopLeft.x / Screen.width, mBotRight.y / Screen.height,
				(mBotRight.x - mTopLeft.x) / Screen.width, (mTopLeft.y - mBotRight.y) / Screen.height);
			// With fullSize 1 and a rect height of 0.5, the orthographic size becomes 0.5.
			float size = fullSize * rect.height;

			// Assigning only on change avoids rewriting the camera settings every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
