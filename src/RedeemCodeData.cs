/// <summary>
/// Saved redeem-code state: a single flag that records whether its reward was collected.
/// </summary>
public class RedeemCodeData
{
    public bool rewardWasCollected;
}
