using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading : Singleton<Loading> {
  public GameObject rails;

  /// <summary>
  /// Static, so other code can set it false beforehand to skip the loading panel, but only for the
  /// next Start.
  /// </summary>
  public static bool showPanelInStartFunction = true;

  [HideInInspector]
  public string waitingForServerResponseUrl;

  void Start() {
    if (showPanelInStartFunction) {
      rails.SetActive(false);
      ShowSceneLoadingPanel();
      StartCoroutine(HidePanelAndShowRailsInNextFrame());
    }
    // Reset here so a skip lasts for just one Start call.
    showPanelInStartFunction = true;
  }

  IEnumerator HidePanelAndShowRailsInNextFrame() {
    // Waits one frame, then closes the loading panel and shows the rails again.
    yield return null;
    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.SceneLoading);
    rails.SetActive(true);
  }

  public void ShowSceneLoadingPanel() {
    Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.LargeRectangular, Panel.SceneLoading, false, null, null, null, null, null, null, false, true, false, true);
  }

  public void ShowWaitingForServerResponsePanel(string url) {
    // Stored so that only a matching url can close this panel later.
    waitingForServerResponseUrl = url;
    Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.Medium, Panel.WaitingForServerResponse, false, null, delegate (GameObject x) {
      x.transform.Find("Loading").GetComponent<Animator>().SetBool("Slow pulse", true);
    }, null, null, null, null, false, true, false, true);
  }

  public void TryToHideWaitingForServerResponsePanel(string url) {
    // A response for any url other than the most recently shown one leaves the panel open.
    if (string.Equals(waitingForServerResponseUrl, url)) {
      Singleton<PanelManager>.Instance.TryToClosePanel(Panel.WaitingForServerResponse);
      waitingForServerResponseUrl = string.Empty;
    }
  }
}
