using UnityEngine;

/// <summary>
/// While a bonus runs, the big packs give extra cash and this object shows it in the store.
/// </summary>
public class ShowBonus : MonoBehaviour
{
    public static bool IS_BONUS = false;
}
