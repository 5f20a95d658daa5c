namespace Rooster
{
    /// <summary>
    /// What InAppManager reports to a purchase's caller.
    /// </summary>
    public class PurchaseCallBack
    {
        public bool success;
    }
}
