/// <summary>
/// Contract with one method for reversing a button's actions.
/// </summary>
public interface IButtonSpecificOrders
{
    void ReverseYourActions();
}
