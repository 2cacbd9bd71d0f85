/*
 * Sets up the reused stand panel in one of three modes: build, upgrade, or upgrade with the
 * progress panel opened. Each method reads the target stand from the action component on
 * ReferenceToView.PanelOrigin. It binds the active button to a delegate that captures that stand,
 * hides and unbinds the other button, and fills the header, fee title and fee texts. Build mode
 * shows the cost as a plain number, while both upgrade modes format it with GetAsDollar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BuildOrUpgradeStandPanel : MonoBehaviour
{
    public void SetupForBuild()
    {
        // PanelOrigin must carry a BuildStandAction here, and the two upgrade methods need an
        // UpgradeStandAction, because the stand is read straight from that component.
        Stand stand = this.ReferenceToView.PanelOrigin.GetComponent<BuildStandAction>().GetTargetStand();
        this.SetActive(false);
        // The delegate captures the stand read above, so a later click acts on that stand even if
        // PanelOrigin has changed since.
        this.BuildButton.SetOnClick(delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuildStand);
            stand.StartBuilding();
            if (stand.IsFirstStand())
            {
                Singleton<Tutorial>.Instance.CompleteStep(TutorialStep.BuildButton);
            }
        });
        this.FeeLabel.text = stand.GetStandElement().UpgradeDollarCost.ToString();
        this.UpgradeButton.GetComponent<Image>().enabled = false;
        this.UpgradeButton.GetComponentInChildren<TMP_Text>().enabled = false;
        // Clears any handler an earlier upgrade setup left on the hidden button, so it can't start
        // an upgrade while this panel is in build mode.
        this.UpgradeButton.SetOnClick(null);
        this.UpgradeFee.SetActive(false);
        this.BuildFee.SetActive(true);
        this.Header.text = "Build Stand";
        this.FeeTitle.text = "Building Fee:";
        this.BuildFee.text = stand.GetStandElement().UpgradeDollarCost.ToString();
    }

    public void SetupForUpgradeAndOpenProgress()
    {
        Stand stand = this.ReferenceToView.PanelOrigin.GetComponent<UpgradeStandAction>().GetTargetStand();
        this.SetActive(true);
        this.UpgradeButton.SetOnClick(delegate
        {
            // Unlike SetupForUpgrade, the upgrading panel is opened before the upgrade starts,
            // instead of this panel being closed.
            Singleton<PanelManager>.Instance.OpenPanel(Panel.StandUpgrading);
            stand.StartUpgrading();
        });
        this.FeeLabel.text = stand.GetStandElement().UpgradeDollarCost.ToString();
        this.BuildButton.GetComponent<Image>().enabled = false;
        this.BuildButton.GetComponentInChildren<TMP_Text>().enabled = false;
        this.BuildButton.SetOnClick(null);
        this.UpgradeFee.SetActive(true);
        this.BuildFee.SetActive(false);
        this.Header.text = "Upgrade Stand";
        this.FeeTitle.text = "Upgrade Fee:";
        this.UpgradeFee.text = UtilityFunctions.GetAsDollar(stand.GetStandElement().UpgradeDollarCost);
    }

    public void SetupForUpgrade()
    {
        Stand stand = this.ReferenceToView.PanelOrigin.GetComponent<UpgradeStandAction>().GetTargetStand();
        this.SetActive(true);
        this.UpgradeButton.SetOnClick(delegate
        {
            // Closes the upgrade panel first, and only then starts the upgrade on the captured
            // stand.
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStand);
            stand.StartUpgrading();
        });
        this.FeeLabel.text = stand.GetStandElement().UpgradeDollarCost.ToString();
        this.BuildButton.GetComponent<Image>().enabled = false;
        this.BuildButton.GetComponentInChildren<TMP_Text>().enabled = false;
        this.BuildButton.SetOnClick(null);
        this.UpgradeFee.SetActive(true);
        this.BuildFee.SetActive(false);
        this.Header.text = "Upgrade Stand";
        this.FeeTitle.text = "Upgrade Fee:";
        this.UpgradeFee.text = UtilityFunctions.GetAsDollar(stand.GetStandElement().UpgradeDollarCost);
    }

    public Button BuildButton;

    public Button UpgradeButton;

    public TMP_Text FeeLabel;

    public TMP_Text FeeTitle;

    public TMP_Text UpgradeFee;

    public TMP_Text BuildFee;

    public TMP_Text Header;
}
