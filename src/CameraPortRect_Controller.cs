using UnityEngine;

/// <summary>
/// Letterboxes the camera to a 16:9 aspect (height/width 0.5625) by shrinking the viewport each
/// frame.
/// </summary>
public class CameraPortRect_Controller : MonoBehaviour {
    readonly float baseAspect = 0.5625f;
    Camera cam;
    Rect rect;

    void Start() {
        cam = GetComponent<Camera>();
    }
    void LateUpdate() {
        float screenAspect = (float)Screen.height / Screen.width;
        rect.Set(0, 0, 1, 1);
        if (baseAspect > screenAspect) {
            // Screen is wider than the base; e.g. ratio 0.45 gives width 0.8 centred with 0.1
            // margins.
            rect.Set((1.0f - screenAspect / baseAspect) * 0.5f, 0, screenAspect / baseAspect, 1);
        } else if (baseAspect < screenAspect) {
            rect.Set(0, (1.0f - baseAspect / screenAspect) * 0.5f, 1, baseAspect / screenAspect);
        }
        cam.rect = rect;
    }    
}
