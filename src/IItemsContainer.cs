/// <summary>
/// A container that the garage steps through, item by item.
/// </summary>
public interface IItemsContainer
{
    void Next();
    void Previous();
    PlayerItem GetPlayerItem();
}
