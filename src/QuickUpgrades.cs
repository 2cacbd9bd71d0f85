/*
 * Keeps the player's quick-upgrade list, seeds it with a fixed catalogue on first run, and answers
 * queries about it: the current era, the crystals earned from levels, and the combined bonus of
 * each upgrade type. Every read or change goes through the QuickUpgradesData object taken from
 * Player in Start, and each change is written back through Save. Buying a level also flies a
 * pooled crystal image from the pointer to the panel's safe. When that flight ends, the panel is
 * refreshed.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuickUpgrades : Singleton<QuickUpgrades>
{
    public List<UpgradeSprite> upgradeSprites;
    public const int maxEra = 6;

    /// <summary>
    /// Backing value for missingUpgradesForNextEra. It is recomputed only as a side effect of
    /// GetEra, so it is stale until GetEra runs.
    /// </summary>
    private int _missingUpgradesForNextEra;
    public int missingUpgradesForNextEra
    {
        get
        {
            return _missingUpgradesForNextEra;
        }

        private set
        {
            _missingUpgradesForNextEra = value;
        }
    }
    /// <summary>
    /// Cumulative level totals that close each era. Five thresholds let GetEra return 1 to 6, which
    /// matches maxEra.
    /// </summary>
    private readonly List<int> upgradesInEra = new List<int> { 60, 140, 260, 400, 500 };

private float crystalsAnimationMoveDuration = 1f;

    /// <summary>
    /// Tweens of crystal flights. Entries are added per purchase and removed only by KillAllAnims.
    /// </summary>
    private List<Tween> currentCrystalsAnim = new List<Tween>();

    /// <summary>
    /// Shared with Player and assigned in Start, so every method that reads it needs Start to have
    /// run first.
    /// </summary>
    private QuickUpgradesData quickUpgradesData;
    [SerializeField]
    private CurrencyAnimationImage _currencyAnimationImagePrefab;
    [SerializeField]
    private Sprite _crystalsCurrencySprite;

    void Start() {
        // Seeding happens only when the list is empty, so saved levels are never overwritten. The
        // order of these entries fixes the indices used by GetUpgradeData.
        quickUpgradesData = Singleton<Player>.Instance.quickUpgradesData;
        if (quickUpgradesData.upgrades.Count == 0) {
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 1, "Zwiększ zarobek o: /1/", "+2%", 25, 500, 1.2f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 1, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 550, 1.5f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 1, "Szybsza linia produkcyjna o: /1/", "-1%", 10, 500, 1.5f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.RawMaterialPrices, 1, "Niższe ceny surowców o: /1/", "-2%", 15, 700, 1.25f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.SellTime, 2, "Szybsza sprzedaż o: /1/", "-1%", 15, 500, 1.3f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 2, "Zwiększ zarobek o: /1/", "+3%", 25, 3000, 1.2f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 2, "Przyspiesz czas oceny auta o: /1/", "-2%", 10, 1000, 1.7f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.SuperPlaneMoney, 2, "Zwiększ zarobek z super samolotu o: /1/", "+2%", 20, 800, 1.3f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ComboTime, 2, "Zwiększ czas trwania combo o: /1/", "+1s", 10, 1500, 1.5f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.StorehouseUpgradeTime, 3, "Skróć czas rozbudowy magazynu", "-1%", 20, 600, 1.25f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 3, "Zwiększ zarobek o: /1/", "+2%", 50, 3500, 1.1f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ParkingUpgradeTime, 3, "Skróć czas rozbudowy parkingu", "-2%", 20, 3000, 1.25f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentTime, 3, "Skróć wynalezienie nowego auta o: /1/", "-2%", 10, 15000, 1.4f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 3, "Szybsza linia produkcyjna o: /1/", "-1%", 30, 4600, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.PrestigeMoney, 4, "Ilość $ na start po prestiżu", "5000", 15, 15000, 1.2f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 4, "Zwiększ zarobek o: /1/", "+3%", 50, 2000, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 4, "Zmniejsz koszt wynalezienia auta o: /1/", "-1.5%", 15, 18000, 1.3f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.StandUpgradeTime, 4, "Skróć czas rozbudowy stanowisk", "-2%", 15, 13000, 1.4f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ComboMultiplier, 4, "Zwiększ maksymalny mnożnik w combo o: /1/", "+2%", 50, 8500, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.PlayersTapingPower, 5, "Zwiększ siłę kliknięć o: /1/", "0.1", 10, 17000, 1.5f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 5, "Zwiększ zarobek o: /1/", "+10%", 20, 350000, 1.2f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.CarDevelopmentPrice, 5, "Zmniejsz koszt wynalezienia auta o: /1/", "-2%", 15, 100000, 1.3f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.FinalStandControlTime, 5, "Przyspiesz czas oceny auta o: /1/", "-3%", 15, 200000, 1.25f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.SellTime, 5, "Szybsza sprzedaż o: /1/", "-2%", 20, 150000, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.ProductionLine, 6, "Szybsza linia produkcyjna o: /1/", "-1,5%", 30, 120000, 1.1f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.IncomeMultiplier, 6, "Zwiększ zarobek o: /1/", "+10%", 25, 1500000, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.StorehouseWorkTime, 6, "Skróć czas przygotowywania surowca z magazynu o: /1/", "-1%", 20, 1000000, 1.15f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.SuperPlaneChances, 6, "Zwiększ szansę na super samolot o: /1/", "+1%", 20, 1000000, 1.1f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.StorehouseCapacity, 6, "Zwiększ pojemność magazynu o: /1/", "+20", 50, 300000, 1.05f));
            quickUpgradesData.upgrades.Add(new QuickUpgradeData(QuickUpgradeType.Gnome, 7, "Zwiększ szansę na pojawienie się skrzata o: /1/", "+1%", 15, 1500000, 1.2f));
        }
        // Saves even when nothing was seeded, then tells listeners that the data is ready to read.
        Save();
        EventManager.TriggerEvent("quickUpgradesLoadingCompleted");
    }

    /// <summary>
    /// Walks the thresholds until one is not below the total level. Each threshold passed adds one
    /// era. Trace: a total of 61 passes 60 (era 2, missing 0), then stops at 140 with missing
    /// 140-61+1=80. A total of 60 stays in era 1 with missing 1. Past 500, the result is era 6 and
    /// missing is 500-total+1, which is 0 or less.
    /// </summary>
    public int GetEra() {
int sumOfUpgrades=GetSumOfUpgrades();
int era=1;
        for (int i = 0; i < upgradesInEra.Count; i++) {
            missingUpgradesForNextEra = upgradesInEra[i] - sumOfUpgrades + 1;
            if (upgradesInEra[i] >= sumOfUpgrades) {
                break;
            } else {
                era++;
            }
        }
        return era;
    }

    public void KillAllAnims() {
for (int i = 0; i < currentCrystalsAnim.Count; i++) {
            // Kill(true) completes each tween before killing it, so it ends at its final state.
            currentCrystalsAnim[i].Kill(true);
        }
        // Clearing after the loop empties the list, so later purchases start a fresh set of
        // tweens.
        currentCrystalsAnim.Clear();
    }

    /// <summary>
    /// Each bought level is worth one crystal. The result is total levels minus what has already
    /// been collected. With 45 levels and 30 collected it returns 15. When applyReward is set,
    /// collected becomes 45, so the next call returns 0 until more levels are bought. It saves even
    /// when only peeking.
    /// </summary>
    public int GetCrystalsReward(bool applyReward) {
int storedCrystalsAmount=GetSumOfUpgrades() - quickUpgradesData.collectedReward;
        if (applyReward) {
            quickUpgradesData.collectedReward += storedCrystalsAmount;
        }
        Save();

        return storedCrystalsAmount;
    }

    public void BuyLevel(QuickUpgradeData quickUpgradeData) {
// Level is raised and saved before any refresh, so the combo and storehouse updates below read the
// new value.
quickUpgradeData.level += 1;
        Save();
        AddCrystalsToPiggyBankAnim();
        if (quickUpgradeData.type == QuickUpgradeType.ComboMultiplier) {
            Singleton<Combo>.Instance.UpdatePercent();
        } else if (quickUpgradeData.type == QuickUpgradeType.StorehouseCapacity) {
            Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
        }
        // The analytics label joins the title and the era, so two entries with the same title stay
        // apart.
        AnalyticsEvents.EventsManagerMethods.OnQuickUpgradeWasBought(quickUpgradeData.title + " era " + quickUpgradeData.era);
    }

    public int GetSumOfUpgrades() {
        // Sum of all levels across every entry. It drives both the era and the crystal reward.
        return quickUpgradesData.upgrades.Sum(upgrade => upgrade.level);
    }

    public QuickUpgradeData GetUpgradeData(int index) {
        return quickUpgradesData.upgrades[index];
    }

    /// <summary>
    /// Several entries share a type, such as IncomeMultiplier in six eras, so their current
    /// features are summed. ComboMultiplier and SuperPlaneChances always return the raw sum. The
    /// other types with a Percent entry return a multiplier. For a summed feature of -4 this gives
    /// 0.96, or 1.04 with absoluteValue or with reverseValue alone. With both flags it gives 0.96
    /// again, because Abs runs before the sign flip.
    /// </summary>
    public float GetUpgrade(QuickUpgradeType type, bool absoluteValue = false, bool reverseValue = false) {
// A type counts as a percentage if any one of its entries is Percent.
bool isPercent=quickUpgradesData.upgrades.Any(upgrade => upgrade.type == type && upgrade.featureType == QuickUpgradeFeatureType.Percent) && type != QuickUpgradeType.ComboMultiplier && type != QuickUpgradeType.SuperPlaneChances;
float sum=quickUpgradesData.upgrades.Where(upgrade => upgrade.type == type).Sum(upgrade => upgrade.GetCurrentFeature(upgrade.level));
        if (absoluteValue) {
            sum = Mathf.Abs(sum);
        }
        if (reverseValue) {
            sum *= -1;
        }
        if (isPercent) {
            return 1 + sum / 100;
        } else {
            return sum;
        }
    }

    void Save() {
Singleton<Player>.Instance.SaveQuickUpgrades(quickUpgradesData);
    }

    /// <summary>
    /// The tween is kept so that KillAllAnims can reach it. Its callback returns the image and
    /// refreshes the panel when the flight ends.
    /// </summary>
    private void AddCrystalsToPiggyBankAnim() {
CurrencyAnimationImage currencyImage=GetCurrencyAnimationImageFromPool();
        currentCrystalsAnim.Add(CurvedPathAnimation.Animate(currencyImage.transform, Singleton<QuickUpgradesPanel>.Instance.GetSafeTransform(), crystalsAnimationMoveDuration, () => FinishCrystalsAnim(currencyImage), 0.2f, Ease.InOutCubic));
    }

    private CurrencyAnimationImage GetCurrencyAnimationImageFromPool() {
// A pooled image on the AboveUI canvas, placed at the pointer and given the crystal sprite.
// Because it comes from the pool, it must go back through ReturnToPool.
CurrencyAnimationImage pooledInstance=_currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(CanvasType.AboveUI);
        pooledInstance.transform.position = PositionsConverter.GetMousePosition();
        pooledInstance.SetSprite(_crystalsCurrencySprite);
        return pooledInstance;
    }

    /// <summary>
    /// The image is returned first, then the panel's level sum is updated and the safe pulses, so
    /// the count changes as the crystal arrives.
    /// </summary>
    private void FinishCrystalsAnim(CurrencyAnimationImage currentAnimImage) {
        currentAnimImage.ReturnToPool();
        Singleton<QuickUpgradesPanel>.Instance.UpdateSumOfUpgrades();
        Singleton<QuickUpgradesPanel>.Instance.PulseSafe();
    }
}
