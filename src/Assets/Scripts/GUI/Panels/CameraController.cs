using UnityEngine;

// The stadium scene's camera: it moves to the view point of the facility in focus,
// one point per FocusTarget in _focusPoints.
public class CameraController : MonoBehaviour
{
    public Transform[] _focusPoints;

    public void SetFocus(FocusTarget target)
    {
        Transform focus = _focusPoints[(int)target];
        transform.position = focus.position;
        transform.rotation = focus.rotation;
    }
}
