/*
 * Runs the in-game crystal shop and the free-crystals-for-an-ad cooldown. Start builds a table
 * mapping six crystal amounts to store product ids and starts polling the free-crystals button.
 * Show opens the shop panel through PanelManager, and InformationInPanel fills the offer rows and
 * wires each IAPButton to OnPurchaseSucceed and OnPurchaseFailed. FreeCrystals plays an ad, grants
 * the reward, stores the next allowed time in buyingCrystalsData, saves it, and restarts the
 * countdown coroutines that read it through CanReceiveFreeCrystals.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BuyingCrystalsPanel : Singleton<BuyingCrystalsPanel>
{
    private readonly Vector3 rotationValue = new Vector3(0, 0, 20f);
    private readonly float rotationDuration = 2f;
    [SerializeField]
    private Button freeCrystals;
    [SerializeField]
    private TextMeshProUGUI freeCrystalsText;
    private BuyingCrystalsPanelUI buyingCrystalsPanelUI;
    /// <summary>
    /// Maps a crystal amount to its store product id. InformationInPanel reads it by position and
    /// OnPurchaseSucceed reads it by value.
    /// </summary>
    private Dictionary<int, string> availableProducts = new Dictionary<int, string>();
    private float purchaseErrorMessageDelayInSeconds = 0.1f;
    /// <summary>
    /// One shared wait object that both countdown coroutines yield, so each re-checks the cooldown
    /// once a minute.
    /// </summary>
    public readonly WaitForSeconds freeCrystalsButtonUpdateFrequency = new WaitForSeconds(60f);
    public const int freeCrystalsReward = 25;
    public const double freeAdWaitTimeInHours = 2;
    private GameObject offersContainer;
    private GameObject errorMessageContainer;
    private Button redeemCodeButton;
    private BuyingCrystalsData buyingCrystalsData;

    public string GetAdWaitTime()
    {
        // Gives the seconds from now until canReceiveFreeCrystals, which are negative once the
        // cooldown has passed.
        return DisplayedLeftTime.WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes((float)(buyingCrystalsData.canReceiveFreeCrystals - Player.DateTimeUtcNow()).TotalSeconds);
    }

    private void ShowErrorMessage()
    {
        offersContainer.SetActive(false);
        errorMessageContainer.SetActive(true);
        errorMessageContainer.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się zakupić kryształów");
    }

    public void FreeCrystalsButtonWasPressed()
    {
        AnalyticsEvents.EventsManagerMethods.OnFreeCrystalsButtonWasPressed();
    }

    public IEnumerator UpdateWaitTime()
    {
        // Hides the ad offer's buy button while the loop runs and shows it again only after the
        // loop ends. Because the loop polls every 60 seconds, the button can reappear up to a
        // minute after the cooldown ends.
        buyingCrystalsPanelUI.adOffer.buy.gameObject.SetActive(false);
        buyingCrystalsPanelUI.adOfferWaitTime.gameObject.SetActive(true);
        while (CanReceiveFreeCrystals() == false)
        {
            buyingCrystalsPanelUI.adOfferWaitTime.text = LocalizationManager.GetTextTranslation("Czas oczekiwania:") + "\n" + GetAdWaitTime();
            yield return freeCrystalsButtonUpdateFrequency;
        }
        buyingCrystalsPanelUI.adOfferWaitTime.gameObject.SetActive(false);
        buyingCrystalsPanelUI.adOffer.buy.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills a newly shown panel. The "Offers container" and "Error message" children must exist by
    /// these names, or Find returns null and the exception reaches the catch in Show.
    /// </summary>
    private void InformationInPanel(GameObject panel)
    {
        buyingCrystalsPanelUI = panel.GetComponent<BuyingCrystalsPanelUI>();
        offersContainer = panel.transform.Find("Offers container").gameObject;
        errorMessageContainer = panel.transform.Find("Error message").gameObject;
        if (IsInitialized())
        {
            foreach (Transform product in offersContainer.transform)
            {
                // Child i of the offers container takes the i-th amount in the order Start added
                // them. For example, the third child shows 1000. A container with more than six
                // children throws here.
                int crystalAmount = availableProducts.Keys.ToList()[product.GetSiblingIndex()];
                product.transform.Find("Amount of crystals").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmountWithSpaces(crystalAmount) + Sprites.crystalsSprite;
                GameObject buy = product.transform.Find("Buy").gameObject;
                IAPButton buyButton = buy.GetComponent<IAPButton>();
                buyButton.onPurchaseComplete.AddListener(OnPurchaseSucceed);
                buyButton.onPurchaseFailed.AddListener(OnPurchaseFailed);
            }
            // Rocks the free-text badge back and forth by 20 degrees on z, two seconds each way,
            // with no end.
            buyingCrystalsPanelUI.freeTextContainer.transform.DORotate(rotationValue, rotationDuration, RotateMode.Fast).SetEase(Ease.InOutQuart).SetLoops(-1, LoopType.Yoyo);
            buyingCrystalsPanelUI.adOffer.amountOfCrystals.text = freeCrystalsReward.ToString() + " " + Sprites.crystalsSprite;
            buyingCrystalsPanelUI.adOffer.buy.onClick.AddListener(FreeCrystals);
            // When the cooldown is still running, the wait-time label and its coroutine replace
            // the buy button.
            if (CanReceiveFreeCrystals() == false)
            {
                buyingCrystalsPanelUI.adOffer.buy.gameObject.SetActive(false);
                StartCoroutine(UpdateWaitTime());
            }
            redeemCodeButton = panel.transform.Find("Redeem code").GetComponent<Button>();
            // The redeem-code button is wired only when a reward can be collected. Otherwise it is
            // hidden and its space is given to the offers.
            if (Singleton<RedeemCode>.Instance.CanRewardBeCollected())
            {
                redeemCodeButton.onClick.AddListener(Singleton<RedeemCode>.Instance.ShowPanel);
            }
            else
            {
                OnCodeRewardCannotBeCollected();
            }
        }
        else
        {
            // The store has not finished initializing, so an error text replaces the offers.
            offersContainer.SetActive(false);
            errorMessageContainer.SetActive(true);
            errorMessageContainer.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się połączyć ze sklepem");
        }
    }

    private IEnumerator UpdateFreeCrystalsButton()
    {
        // The button stays disabled and shows the remaining time until the cooldown passes.
        freeCrystals.interactable = false;
        while (CanReceiveFreeCrystals() == false)
        {
            freeCrystalsText.text = GetAdWaitTime();
            yield return freeCrystalsButtonUpdateFrequency;
        }
        freeCrystals.interactable = true;
        freeCrystalsText.text = "FREE";
    }

    public void FreeCrystals()
    {
        // The reward code runs only inside the ad callback, so nothing is granted unless the ad
        // reaches that callback.
        Singleton<Ads>.Instance.ShowAd(() => 
        {
            Player.AddCrystals(freeCrystalsReward, AnalyticsEvents.SourceOfCrystalEarnings.Ad);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(freeCrystalsReward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
            // The testing flag shortens the cooldown from two hours to two minutes.
            if (Singleton<Testing>.Instance.shorterTime)
            {
                buyingCrystalsData.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddMinutes(2);
            }
            else
            {
                buyingCrystalsData.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddHours(2);
            }
            // The save and both countdown refreshes happen only after the new cooldown time is
            // set, so each reads the new value. UpdateWaitTime is started only if a panel has been
            // filled before.
            StartCoroutine(UpdateFreeCrystalsButton());
            Singleton<Player>.Instance.SaveBuyingCrystals(buyingCrystalsData);
            if (buyingCrystalsPanelUI != null)
                StartCoroutine(UpdateWaitTime());
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka kupowanie kryształów - darmowe kryształy");
        }, true);
    }

    private void Start()
    {
        // The same object as the player's data, so later changes to canReceiveFreeCrystals are
        // what SaveBuyingCrystals stores.
        buyingCrystalsData = Singleton<Player>.Instance.buyingCrystalsData;
        List<int> offers = new List<int>
        {
            125, 425, 1000, 2500, 6000, 17500,
        };
        foreach (int crystalsAmount in offers)
        {
            // The first two offers put the amount after the prefix and the rest put it before. For
            // example, 125 becomes "krysztal125" and 1000 becomes "1000krysztal". These strings
            // must equal the store product ids for purchase lookups to work.
            availableProducts.Add(crystalsAmount, crystalsAmount == offers.First() || crystalsAmount == offers[1] ? "krysztal" + crystalsAmount.ToString() : crystalsAmount.ToString() + "krysztal");
        }
        StartCoroutine(UpdateFreeCrystalsButton());
        if (Singleton<CameraSettings>.Instance.IsScreenAspectLow())
        {
            MoveFreeCrystalsButtonDown();
        }
    }

    private void MoveFreeCrystalsButtonDown()
    {
        RectTransform rect = freeCrystals.GetComponent<RectTransform>();
        // On screens with a low aspect, this moves the free-crystals button down by a fixed 419.5
        // units in local space.
        rect.localPosition = rect.localPosition - new Vector3(0, 419.5001f);
    }

    public bool IsInitialized()
    {
        // Reads the static flag of Unity IAP's codeless listener. It decides whether the panel
        // shows offers or a connection error.
        return CodelessIAPStoreListener.initializationComplete;
    }

    public void Show()
    {
        // While offline, the no-connection notice is shown and the panel is never opened.
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
        {
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
            return;
        }
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Kup kryształy", Background.Large, Panel.BuyingCrystals, true, Direction.Right,
        (panel) => 
        {
            try
            {
                InformationInPanel(panel);
            }
            catch
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuyingCrystals);
                ProblemWithServer.showWrongDateInformation = true;
                Singleton<ProblemWithServer>.Instance.TryToShowPanel();
            }
        }, null, null, null, null, false, false, false, true);
        // Reports whether the shop was opened while the bonuses panel was not visible.
        AnalyticsEvents.EventsManagerMethods.OnBuyingCrystalsPanelWasShown(Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Bonuses) == false);
    }
    
    public bool CanReceiveFreeCrystals()
    {
        // The limit is inclusive, so at the exact stored time the reward is already available.
        return buyingCrystalsData.canReceiveFreeCrystals <= Player.DateTimeUtcNow();
    }

    public void OnPurchaseSucceed(Product purchasedItem)
    {
        string key = purchasedItem.definition.id;
        // Finds the amount by product id. An unknown id returns the default pair, which grants and
        // animates 0 crystals.
        int crystalAmount = availableProducts.FirstOrDefault(x => x.Value == key).Key;
        Player.AddCrystals(crystalAmount, AnalyticsEvents.SourceOfCrystalEarnings.Bought);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(crystalAmount, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
    }

    public void OnPurchaseFailed(Product purchasedItem, PurchaseFailureReason reason)
    {
        // An empty tween sequence delays the error message by 0.1 seconds before it replaces the
        // offers.
        DOTween.Sequence().SetDelay(purchaseErrorMessageDelayInSeconds).OnComplete(() => ShowErrorMessage());
    }

    public void OnCodeRewardCannotBeCollected()
    {
        redeemCodeButton.gameObject.SetActive(false);
        float redeemCodeButtonYSize = 23.5f;
        // Lowering offsetMin by the hidden button's 23.5-unit height stretches the offers
        // container down into the freed space.
        offersContainer.GetComponent<RectTransform>().offsetMin -= new Vector2(0, redeemCodeButtonYSize);
    }
}
