// SCORES follows the player's cash, AMOUNT shows a fixed amount.
public enum ItemAmountType
{
    SCORES,
    AMOUNT
}
