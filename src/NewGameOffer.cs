using UnityEngine;

public class NewGameOffer : MonoBehaviour
{
    private const int GAME_OFFER_EARNING = 50;
    public string offerID;
    public string offerHyperLink;
    private bool isOfferClaimed;
    /// <summary>
    /// Keys are built by appending a suffix to offerID, so an offerID of "x" gives "xclaimed" and
    /// "xshowDateTime", and each offer keeps its own saved state.
    /// </summary>
    private string isClaimedKey;
    private string showDateTimeKey;
    private float showOfferDelay = 120f;

    /// <summary>
    /// The maxValue passed in is saved only on the first run, and later runs read the saved time
    /// instead, so the first time stays in use.
    /// </summary>
    public void Init(System.DateTime maxValue)
    {
        isClaimedKey = offerID + "claimed";
        showDateTimeKey = offerID + "showDateTime";
        if (PlayerPrefs.HasKey(isClaimedKey))
        {
            isOfferClaimed = PlayerPrefs.GetInt(isClaimedKey) == 1 ? true : false;
            if (isOfferClaimed)
            {
                Hide();
                return;
            }
        }

        if (PlayerPrefs.HasKey(showDateTimeKey))
        {
            // The saved time was written with ToBinary as a decimal string, so it is read back
            // through ToInt64 and FromBinary.
            maxValue = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(showDateTimeKey)));
        }
        else
        {
            PlayerPrefs.SetString(showDateTimeKey, maxValue.ToBinary().ToString());
        }

        // The show is scheduled only when the time has passed; otherwise nothing happens until a
        // later Init.
        if (maxValue <= System.DateTime.Now)
        {
            Singleton<Invoker>.Instance.ShowMethodAfterDelay(ShowGameOffer, showOfferDelay);
        }
    }

    private void ShowGameOffer()
    {
        OurNewGamesOffer.ShowGameOffer(offerID);
    }

    public void ClickOnOffer()
    {
        // The flag keeps a second click from granting crystals again, and the saved value of 1
        // makes Init hide the offer on later runs.
        if (!isOfferClaimed)
        {
            Application.OpenURL(offerHyperLink);
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddCrystals(GAME_OFFER_EARNING, AnalyticsEvents.SourceOfCrystalEarnings.DownloadOurGame);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(50, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
            isOfferClaimed = true;
            PlayerPrefs.SetInt(isClaimedKey, 1);
            Hide();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
