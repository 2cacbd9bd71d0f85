using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class BuildOrUpgradeStandPanel : MonoBehaviour
{
    public void SetupForBuild()
    {
        Stand A = this.ReferenceToView.PanelOrigin.GetComponent<BuildStandAction>().GetTargetStand();
        this.SetActive(false);
        this.BuildButton.SetOnClick(delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuildStand);
            A.StartBuilding();
            if (A.IsFirstStand())
            {
                Singleton<Tutorial>.Instance.CompleteStep(TutorialStep.BuildButton);
            }
        });
        this.FeeLabel.text = A.GetStandElement().UpgradeDollarCost.ToString();
        this.UpgradeButton.GetComponent<Image>().enabled = false;
        this.UpgradeButton.GetComponentInChildren<TMP_Text>().enabled = false;
        this.UpgradeButton.SetOnClick(null);
        this.UpgradeFee.SetActive(false);
        this.BuildFee.SetActive(true);
        this.Header.text = "Build Stand";
        this.FeeTitle.text = "Building Fee:";
        this.BuildFee.text = A.GetStandElement().UpgradeDollarCost.ToString();
    }

    public void SetupForUpgradeAndOpenProgress()
    {
        Stand A = this.ReferenceToView.PanelOrigin.GetComponent<UpgradeStandAction>().GetTargetStand();
        this.SetActive(true);
        this.UpgradeButton.SetOnClick(delegate
        {
            Singleton<PanelManager>.Instance.OpenPanel(Panel.StandUpgrading);
            A.StartUpgrading();
        });
        this.FeeLabel.text = A.GetStandElement().UpgradeDollarCost.ToString();
        this.BuildButton.GetComponent<Image>().enabled = false;
        this.BuildButton.GetComponentInChildren<TMP_Text>().enabled = false;
        this.BuildButton.SetOnClick(null);
        this.UpgradeFee.SetActive(true);
        this.BuildFee.SetActive(false);
        this.Header.text = "Upgrade Stand";
        this.FeeTitle.text = "Upgrade Fee:";
        this.UpgradeFee.text = UtilityFunctions.GetAsDollar(A.GetStandElement().UpgradeDollarCost);
    }

    public void SetupForUpgrade()
    {
        Stand A = this.ReferenceToView.PanelOrigin.GetComponent<UpgradeStandAction>().GetTargetStand();
        this.SetActive(true);
        this.UpgradeButton.SetOnClick(delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStand);
            A.StartUpgrading();
        });
        this.FeeLabel.text = A.GetStandElement().UpgradeDollarCost.ToString();
        this.BuildButton.GetComponent<Image>().enabled = false;
        this.BuildButton.GetComponentInChildren<TMP_Text>().enabled = false;
        this.BuildButton.SetOnClick(null);
        this.UpgradeFee.SetActive(true);
        this.BuildFee.SetActive(false);
        this.Header.text = "Upgrade Stand";
        this.FeeTitle.text = "Upgrade Fee:";
        this.UpgradeFee.text = UtilityFunctions.GetAsDollar(A.GetStandElement().UpgradeDollarCost);
    }

    public Button BuildButton;

    public Button UpgradeButton;

    public TMP_Text FeeLabel;

    public TMP_Text FeeTitle;

    public TMP_Text UpgradeFee;

    public TMP_Text BuildFee;

    public TMP_Text Header;
}
