using UnityEngine;

/// <summary>
/// The car's handling, set by its tuning stats.
/// </summary>
public class CarControl : MonoBehaviour
{
    public float Negatyw;
    public float steerMax;
    public float rearSidewaysGrip;
    public float frontSidewaysGrip;
    public float brakeForceFactor;
    public float motorMax;
    public float AxisWidth;

    // Half the distance between the wheels at axis width 0.
    public float halfTrack = 0.8f;

    /// <summary>
    /// Rebuilds the axles: wheels move out by the axis width and lean in by the camber.
    /// </summary>
    public void UpdateAxis()
    {
        CarVisual visual = GetComponent<CarVisual>();
        SetWheel(visual.MeshFL, -1);
        SetWheel(visual.MeshRL, -1);
        SetWheel(visual.MeshFR, 1);
        SetWheel(visual.MeshRR, 1);
    }

    void SetWheel(Transform wheel, float side)
    {
        Vector3 position = wheel.localPosition;
        position.x = side * (halfTrack + 0.1f * AxisWidth);
        wheel.localPosition = position;
        wheel.localRotation = Quaternion.Euler(0, 0, -side * Negatyw);
    }

    /// <summary>
    /// Puts the car back at the current camera's start point.
    /// </summary>
    public void Restart()
    {
        Transform start = CameraManager.instance.currentCamera.StartPoint;
        transform.position = start.position;
        transform.rotation = start.rotation;
    }
}
