/// <summary>
/// Something that can be bought through a Buy method returning bool.
/// </summary>
public interface IBuyable
{
    bool Buy();
}
