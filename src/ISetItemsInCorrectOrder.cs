/// <summary>
/// Callback contract for reporting that the items are in the correct order.
/// </summary>
public interface ISetItemsInCorrectOrder
{
    void TheItemsAreInTheCorrectOrder();
}
