/// <summary>
/// The seven kinds of player item, from car paint to spoiler.
/// </summary>
public enum ItemType
{
    CARPAINT,
    RIMS,
    RIM_MATERIAL,
    CAR_UPGRADE,
    CAR,
    RIM_GROUP,
    SPOILER
}
