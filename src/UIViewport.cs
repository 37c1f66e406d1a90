using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it be positioned and sized to match the specified target.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;     // Camera that will be used to draw the background for the viewport
    public Transform topLeft;       // Top-left point of the target target that will be used to calculate the bounds
    public Transform bottomRight;   // Bottom-right point of the target target that will be used to calculate the bounds
    public float fullSize = 1f;     // Orthographic size the camera would have at full size

    Camera mCam;

    // Use this for initialization
    void Start()
    {
        mCam = camera;
        if (sourceCamera == null)
        {
            sourceCamera = UnityEngine.Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen pixels become a normalized viewport rect, with the origin bottom-left, so y
            // comes from the bottom-right point. Example: on an 800x600 screen, tl (100,500) and
            // br (300,200) give x 0.125, y 0.333, width 0.25, height 0.5.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // Scales with the rect height, so half the screen height gives half of fullSize.
            float size = fullSize * rect.height;

            // Assigns only on change, so unchanged frames write nothing.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
