using UnityEngine;

/// <summary>
/// The car's four wheels, front and rear, left and right.
/// </summary>
public class CarVisual : MonoBehaviour
{
    public Transform MeshFL;
    public Transform MeshFR;
    public Transform MeshRL;
    public Transform MeshRR;
}
