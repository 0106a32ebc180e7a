/*
 * Each LateUpdate, fits a background camera's viewport rect and orthographic size to the screen
 * area the scene camera shows between two marker transforms.
 */
using UnityEngine;

/// <summary>
/// 将此脚本挂载到相机，即可将背景相机与场景相机绑定在一起。当玩家移动屏幕时，背景也会缩放和滚动。   
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    //场景相机
    public Camera sourceCamera;
    //左上角，相机以其为原点当进行各种操作时，引动画面做对应变化。
    public Transform topLeft;
    //右下角
    public Transform bottomRight;
    //背景相机
    Camera mCam;
   
    public float fullSize = 1f;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Normalized viewport rect: x from the top-left marker's screen x, y from the
            // bottom-right marker's screen y, and width and height from the screen-space span
            // between the two markers.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float ratio = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;
        }
    }
}
