using UnityEngine;

/// <summary>
/// Sits on a car's object, beside its CarControl and CarVisual.
/// </summary>
public class CarParametrs : MonoBehaviour
{
    // The Car item's id_prefs, for the items that are grouped by car.
    public int id_prefsCopy;
    // Index into RimsContainer.WheelMesh until the player picks a size.
    public int default_wheel_size;
}
