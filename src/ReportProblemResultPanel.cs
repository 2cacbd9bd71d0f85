/*
 * Shows the report-problem result panel through PanelManager, displaying either a thank-you or an
 * error message depending on one flag, and wires its Close button to close that panel.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class ReportProblemResultPanel : Singleton<ReportProblemResultPanel> {
    public void ShowPanel(bool thanksInformation) {
        PanelManager.Instance.ShowPanel(
          gameObject,
          "",
          Background.MediumOrange,
          Panel.ReportProblemResult,
          false,
          null,
          (panel) => {
              // The child objects are found by their exact names, so renaming them in the panel
              // hierarchy breaks this lookup.
              var thankYouInfo = panel.transform.Find("Thank you information").gameObject;
              var somethingWentWrongInfo = panel.transform.Find("Something went wrong information").gameObject;

              thankYouInfo.SetActive(thanksInformation);
              somethingWentWrongInfo.SetActive(!thanksInformation);

              var continueButton = panel.transform.Find("Close").GetComponent<Button>().onClick;

              continueButton.AddListener(() => {
                  PanelManager.Instance.TryToClosePanel(Panel.ReportProblemResult);
              });
          },
          null,
          null,
          null,
          () => {
              // Only on success is the ReportProblem panel closed as well; after a failure it is
              // left open.
              if (thanksInformation) {
                  PanelManager.Instance.TryToClosePanel(Panel.ReportProblem);
              }
          },
          isRefreshPanelCommandUsed: false,
          isPanelCanBeClosedByClickOnHisContainer: false,
          canBeDiscouraged: false,
          hasAnalytics: true
        );
    }
}
