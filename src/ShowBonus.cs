using UnityEngine;

/// <summary>
/// While a bonus runs, the big packs give extra cash.
/// </summary>
public class ShowBonus : MonoBehaviour
{
    public static bool IS_BONUS = false;
}
