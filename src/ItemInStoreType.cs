/// <summary>
/// The kinds of item sold in the store; CASH is the only one.
/// </summary>
public enum ItemInStoreType
{
    CASH
}
