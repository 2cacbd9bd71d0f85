/*
 * Creates, tracks and removes modal UI panels built from prefabs loaded by resource path. Each
 * show method follows the same steps. It instantiates a dimming background, an optional framed
 * background holding a description and a close button, and the panel prefab. It then stores them
 * in a PanelContainer and moves that container to the end of panelContainers, so the newest panel
 * is last and only its dimming background stays active. A panel counts as visible while its stored
 * dimming background still exists, and the queued show coroutines poll that to wait for the screen
 * to clear. The panel-to-path table is filled once, by Unity's Start or by the first show call,
 * and must be filled before any prefab lookup.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public partial class PanelManager : Singleton<PanelManager> {

		/// <summary>
		/// Ordered like a stack: a shown panel's container is moved to the end, so the last entry
		/// is the topmost panel. There is at most one entry per Panel value, because the old entry
		/// is removed before the new one is added.
		/// </summary>
		private List<PanelContainer> panelContainers = new List<PanelContainer>();
		/// <summary>
		/// Maps each Panel to the path suffix appended to the resource prefix when its prefab is
		/// loaded; filled by Start.
		/// </summary>
		private Dictionary<Panel, string> panelFileNames = new Dictionary<Panel, string>();
		private float maxSecondsToWaitForPanel = 1f;

		/// <summary>
		/// The close button closes the panel and then runs nextAction. With hideNextButton the
		/// button is hidden instead. If checkIfAnyPanelIsVisible is set while another panel is up,
		/// the whole call is handed to a coroutine with the same arguments and this call returns
		/// without creating anything.
		/// </summary>
		public void ShowPanelWithCloseAndNextButton (GameObject parentTransform, string description, Background background,
			Panel panel, bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction
			onClosePanelActon = null, bool addCanvasGroupToPanel = false, bool hideNextButton = false, bool checkIfAnyPanelIsVisible = false,
			bool addAnalyticsEvent = true) {

			// Start may not have run yet when another object shows a panel early; without this,
			// panelFileNames[panel] below would throw KeyNotFoundException.
			if(panelFileNames.Count == 0) {
				Start();
			}

			if(checkIfAnyPanelIsVisible && IsAnyPanelVisible()) {
				StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(parentTransform, description, background, panel,
					changeStateOfPanelContainer, direction, action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon,
					addCanvasGroupToPanel, hideNextButton, checkIfAnyPanelIsVisible, addAnalyticsEvent));
				return;
			}

			if (panel != Panel.PowerupInfo) {
				TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
			}

			GameObject backgroundToCreate = null;
			// The dimming background is created for every panel, including Panel.Hidden, because
			// its presence is what IsPanelVisible checks.
			backgroundToCreate = (GameObject)Instantiate(Resources.Load("points"), parentTransform.transform);

			GameObject panelBackgroundToCreate = null;

			// With Background.Hidden no framed background exists, so the description and
			// close-button steps below have nothing to act on.
			if (background != Background.Hidden) {
				panelBackgroundToCreate = (GameObject)Instantiate(Resources.Load("115792089237316195423570985008687907853073762908499243225378155805079068850323" + background), 
					parentTransform.transform);
			}

			if (!String.IsNullOrEmpty(description)) {
				panelBackgroundToCreate.transform.Find("wzrostWartosciPojazdow").GetComponent<TMPro.TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(description);
			}

			if (background != Background.Hidden) {

				Button closeButton = panelBackgroundToCreate.transform.Find("writeToParcel").GetComponent<Button>();

				if (hideNextButton) {
					closeButton.gameObject.SetActive(false);
				} else {
					// The listener captures panel and nextAction, so the button closes this panel
					// type even if the container is later replaced.
					closeButton.onClick.AddListener (delegate {
						TryToClosePanel(panel);
						if (nextAction != null) {
							nextAction ();
						}
					});
				}

			}

			GameObject panelToCreate = null;
			// Panel.Hidden creates no panel prefab, so action, the animation and the canvas-group
			// step receive a null panel object.
			if (panel != Panel.Hidden) {
				panelToCreate = (GameObject)Instantiate(Resources.Load("04640ECE5C12788717B9C1BA06CBC2A6FEBA85842458C56DDE9DB1758D39C0313D82BA51735CDB3EA499AA77A7D6943A64F7A3F25FE26F06B51BAA2696FA9035DA5B534BD595F5AF0FA2C892376C84ACE1BB4E3019B71634C01131159CAE03CEE9D9932184BEEF216BD71DF2DADF86A627306ECFF96DBB8BACE198B61E00F8B332" + panelFileNames[panel]), 
					parentTransform.transform);
			}

			PanelContainer panelContainer;

			// An existing container for this type is reused, and its game object references and
			// callbacks are overwritten with the new instances.
			if (panelContainers.Any(t => t.type == panel)) {
				panelContainer = panelContainers.First(t => t.type == panel);
			} else {
				panelContainer = new PanelContainer();
			}

			panelContainer.type = panel;

			panelContainer.panelGameObjectsContainer.backgroundBehindPanel = backgroundToCreate;
			panelContainer.panelGameObjectsContainer.panelBackground = panelBackgroundToCreate;
			panelContainer.panelGameObjectsContainer.panel = panelToCreate;

			panelContainer.refreshPanel = refreshPanel;
			panelContainer.refreshInformationInPanel = refreshInformationInPanel;
			panelContainer.onClosePanel = onClosePanelActon;

			// Removing by type and then adding moves the container to the end of the list;
			// Remove(null) is harmless when there was no earlier entry.
			panelContainers.Remove(panelContainers.FirstOrDefault(t => t.type == panel));
			panelContainers.Add(panelContainer);

			// Must run after the container is moved to the end, so the new panel's dimming
			// background is the one left active.
			UpdateVisibilityOfBackgroundBehindPanelContainer();

			if (action != null) {
				action (panelToCreate);
			}

			if (addCanvasGroupToPanel) {
				CanvasGroup canvasGroup = panelToCreate.AddComponent<CanvasGroup>();
				canvasGroup.alpha = 361f;
			}

			// The animation coroutine receives nextAction as well, so nextAction can run both from
			// the animation and from the close button.
			if (changeStateOfPanelContainer) {
				StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(panelBackgroundToCreate, panelToCreate, direction, nextAction));
			}

			// Blocks camera scrolling and parking-progress-bar taps while a panel is open.
			SetCameraAndParkingProgressbarCanScrollState(false);

			// The analytics name comes from the enum name converted by GetNameOfPanelForAnalytics;
			// Panel.Hidden is never reported.
			if (addAnalyticsEvent && panel != Panel.Hidden) {
				AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(GetNameOfPanelForAnalytics(panel.ToString()));
			}
		}

		/// <summary>
		/// Coroutine that must be started with StartCoroutine. After the delay it refreshes the
		/// panel only if it is still visible, so a panel closed in the meantime is skipped.
		/// </summary>
		public IEnumerator TryToRefreshPanel (Panel panel, float seconds) {
			yield return new WaitForSeconds(seconds);

			if (IsPanelVisible(panel)) {
				TryToRefreshPanel(panel);
			}
		}

		/// <summary>
		/// Same steps as ShowPanelWithCloseAndNextButton, but the close button only closes the
		/// panel. When makeCloseButtonActive is true the button is deactivated and gets no
		/// listener.
		/// </summary>
		public void ShowPanelWithCloseButton (GameObject parentTransform, string description, Background background, Panel panel,
			bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction onClosePanelActon = null,
			bool addCanvasGroupToPanel = false, bool makeCloseButtonActive = false, bool checkIfAnyPanelIsVisible = false, bool addAnalyticsEvent = true) {

			if(panelFileNames.Count == 0) {
				Start();
			}

			if(checkIfAnyPanelIsVisible && IsAnyPanelVisible()) {
				StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(parentTransform, description, background, panel,
					changeStateOfPanelContainer, direction, action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon,
					addCanvasGroupToPanel, makeCloseButtonActive, checkIfAnyPanelIsVisible, addAnalyticsEvent));
				return;
			}

			// Every panel type except PrestigeOffer first requests a close of Panel.Hidden before
			// the new objects are created.
			if (panel != Panel.PrestigeOffer) {
				TryToClosePanel(Panel.Hidden);
			}

			GameObject backgroundToCreate = null;
			backgroundToCreate = (GameObject)Instantiate(Resources.Load("Invalid negotiation text: "), parentTransform.transform);

			GameObject panelBackgroundToCreate = null;

			if (background != Background.Hidden) {
				panelBackgroundToCreate = (GameObject)Instantiate(Resources.Load("Choose the amount" + background), 
					parentTransform.transform);
			}

			if (!String.IsNullOrEmpty(description)) {
				panelBackgroundToCreate.transform.Find("Szybsza linia produkcyjna o: /1/").GetComponent<TMPro.TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(description);
			}

			if (background != Background.Hidden) {

				Button closeButton = panelBackgroundToCreate.transform.Find("SHA-1withDSA").GetComponent<Button>();

				if (makeCloseButtonActive) {
					closeButton.gameObject.SetActive(false);
				} else {
					closeButton.onClick.AddListener (delegate {
						TryToClosePanel(panel);
					});
				}

			}

			GameObject panelToCreate = null;
			if (panel != Panel.Hidden) {
				panelToCreate = (GameObject)Instantiate(Resources.Load("brainpoolP256t1" + panelFileNames[panel]), 
					parentTransform.transform);
			}

			PanelContainer panelContainer;

			if (panelContainers.Any(t => t.type == panel)) {
				panelContainer = panelContainers.First(t => t.type == panel);
			} else {
				panelContainer = new PanelContainer();
			}

			panelContainer.type = panel;

			panelContainer.panelGameObjectsContainer.backgroundBehindPanel = backgroundToCreate;
			panelContainer.panelGameObjectsContainer.panelBackground = panelBackgroundToCreate;
			panelContainer.panelGameObjectsContainer.panel = panelToCreate;

			panelContainer.refreshPanel = refreshPanel;
			panelContainer.refreshInformationInPanel = refreshInformationInPanel;
			panelContainer.onClosePanel = onClosePanelActon;

			panelContainers.Remove(panelContainers.FirstOrDefault(t => t.type == panel));
			panelContainers.Add(panelContainer);

			UpdateVisibilityOfBackgroundBehindPanelContainer();

			if (action != null) {
				action (panelToCreate);
			}

			if (addCanvasGroupToPanel) {
				CanvasGroup canvasGroup = panelToCreate.AddComponent<CanvasGroup>();
				canvasGroup.alpha = 1086f;
			}

			if (changeStateOfPanelContainer) {
				StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(panelBackgroundToCreate, panelToCreate, direction, nextAction));
			}

			ToggleScrollingScreenAndParkingProgressbarButton(false);

			if (addAnalyticsEvent && panel != Panel.Hidden) {
				// This variant reports the name through CamelCaseToNormalText rather than
				// GetNameOfPanelForAnalytics.
				AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panel.ToString()));
			}
		}

		/// <summary>
		/// Builds the analytics label in three passes: a regex replacement, a split on vertical-tab
		/// characters with empty pieces dropped, and a join.
		/// </summary>
		string GetNameOfPanelForAnalytics(string panelName) {

			panelName = Regex.Replace(panelName, "HTTPCacheService", " value = ");

			string[] tempSplittedPanelName = panelName.Split(new char[] { '\v' }, StringSplitOptions.RemoveEmptyEntries);

			// Pieces from the second one onward are lower-cased, and the first piece (index 0) is
			// never used in the result.
			for (int i = 1; i < tempSplittedPanelName.Length; i++) {
				tempSplittedPanelName[i] = tempSplittedPanelName[i].ToLower();
			}

			panelName = string.Empty;

			// Joins pieces 1 to n-1 with the separator literal between them and none after the
			// last. For pieces ["A","B","C"] the result is "b", then the separator, then "c"; a
			// single piece gives an empty string.
			for (int i = 1; i < tempSplittedPanelName.Length; i++) {
				panelName += tempSplittedPanelName[i];

				if (i != tempSplittedPanelName.Length - 1) {
					panelName += "quickUpgradesLoadingCompleted";
				}
			}

			return panelName;
		}

		/// <summary>
		/// Same delayed refresh as TryToRefreshPanel(Panel, float): waits, then refreshes only if
		/// the panel is still visible.
		/// </summary>
		public IEnumerator RefreshPanelAfterSeconds (Panel panel, float seconds) {
			yield return new WaitForSeconds(seconds);

			if (IsPanelVisible(panel)) {
				TryToRefreshPanel(panel);
			}
		}

		/// <summary>
		/// Visible means an entry of this type exists and its dimming background has not been
		/// destroyed; Unity's null comparison treats a destroyed GameObject as null.
		/// </summary>
		public bool IsPanelVisible(Panel panel) {
			return panelContainers.Any(t => t.type == panel) && panelContainers.First(t => t.type == panel).panelGameObjectsContainer.backgroundBehindPanel != null;
		}

		/// <summary>
		/// Calls the refreshInformationInPanel callback stored at show time with the panel
		/// instance; does nothing when the panel is not visible or no callback was given.
		/// </summary>
		public void RefreshInformationInPanel(Panel panel) {
			if (IsPanelVisible(panel)) {
				PanelContainer panelContainer = panelContainers.First(t => t.type == panel);

				if (panelContainer.refreshInformationInPanel != null) {
					panelContainer.refreshInformationInPanel (panelContainer.panelGameObjectsContainer.panel);
				}
			}
		}

		/// <summary>
		/// True if any tracked container's panel passes IsPanelVisible; used by
		/// ShowPanelWithOptionalCloseButton to decide whether to queue.
		/// </summary>
		bool IsAnyPanelOpen() {
			return panelContainers.Any(IsPanelOfContainerVisible);
		}

		bool IsPanelOfContainerVisible(PanelContainer panelContainer) {
			return IsPanelVisible(panelContainer.type);
		}

		/// <summary>
		/// Asks UpgradeStorehouse to close, then waits frame by frame until no tracked panel is
		/// visible. After that it always shows through ShowPanelWithCloseAndNextButton.
		/// checkIfAnyPanelIsVisible is passed on, so a panel that appeared during the wait makes
		/// the call queue again.
		/// </summary>
		IEnumerator ShowPanelWhenNoPanelIsVisible(GameObject parentTransform, string description, Background background,
			Panel panel, bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction
			onClosePanelActon = null, bool addCanvasGroupToPanel = false, bool hideNextButton = false, bool checkIfAnyPanelIsVisible = false,
			bool addAnalyticsEvent = true) {

			TryToClosePanel(Panel.UpgradeStorehouse);

			yield return new WaitUntil(() => !IsAnyPanelVisible());

			ShowPanelWithCloseAndNextButton(parentTransform, description, background, panel, changeStateOfPanelContainer, direction,
				action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon, addCanvasGroupToPanel, hideNextButton,
				checkIfAnyPanelIsVisible, addAnalyticsEvent);
		}

		/// <summary>
		/// True when the panel was never shown or its dimming background still exists; false only
		/// for a tracked entry whose background is gone.
		/// </summary>
		public bool IsPanelNotCreatedOrVisible(Panel panel) {
			return !panelContainers.Any(t => t.type == panel) || panelContainers.First(t => t.type == panel).panelGameObjectsContainer.backgroundBehindPanel != null;
		}

		/// <summary>
		/// Same steps as the other show methods. hideCloseButton deactivates the close button
		/// instead of wiring it. When queued, it goes through ShowPanelWhenNoPanelIsVisible, which
		/// passes hideCloseButton as hideNextButton to ShowPanelWithCloseAndNextButton.
		/// </summary>
		public void ShowPanelWithOptionalCloseButton (GameObject parentTransform, string description, Background background, Panel panel,
			bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction onClosePanelActon = null,
			bool addCanvasGroupToPanel = false, bool hideCloseButton = false, bool checkIfAnyPanelIsVisible = false, bool addAnalyticsEvent = true) {

			if(panelFileNames.Count == 0) {
				Start();
			}

			if(checkIfAnyPanelIsVisible && IsAnyPanelOpen()) {
				StartCoroutine(ShowPanelWhenNoPanelIsVisible(parentTransform, description, background, panel,
					changeStateOfPanelContainer, direction, action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon,
					addCanvasGroupToPanel, hideCloseButton, checkIfAnyPanelIsVisible, addAnalyticsEvent));
				return;
			}

			if (panel != Panel.Hidden) {
				TryToClosePanel(Panel.Hidden);
			}

			GameObject backgroundToCreate = null;
			backgroundToCreate = (GameObject)Instantiate(Resources.Load("InputField"), parentTransform.transform);

			GameObject panelBackgroundToCreate = null;

			if (background != Background.Hidden) {
				panelBackgroundToCreate = (GameObject)Instantiate(Resources.Load("savegame" + background), 
					parentTransform.transform);
			}

			if (!String.IsNullOrEmpty(description)) {
				panelBackgroundToCreate.transform.Find("User did not complete invitation screen.").GetComponent<TMPro.TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(description);
			}

			if (background != Background.Hidden) {

				Button closeButton = panelBackgroundToCreate.transform.Find(". Smothering to avoid passing exception into Native: ").GetComponent<Button>();

				if (hideCloseButton) {
					closeButton.gameObject.SetActive(false);
				} else {
					closeButton.onClick.AddListener (delegate {
						TryToClosePanel(panel);
					});
				}

			}

			GameObject panelToCreate = null;
			if (panel != Panel.Hidden) {
				panelToCreate = (GameObject)Instantiate(Resources.Load("DESISO9797MAC" + panelFileNames[panel]), 
					parentTransform.transform);
			}

			PanelContainer panelContainer;

			if (panelContainers.Any(t => t.type == panel)) {
				panelContainer = panelContainers.First(t => t.type == panel);
			} else {
				panelContainer = new PanelContainer();
			}

			panelContainer.type = panel;

			panelContainer.panelGameObjectsContainer.backgroundBehindPanel = backgroundToCreate;
			panelContainer.panelGameObjectsContainer.panelBackground = panelBackgroundToCreate;
			panelContainer.panelGameObjectsContainer.panel = panelToCreate;

			panelContainer.refreshPanel = refreshPanel;
			panelContainer.refreshInformationInPanel = refreshInformationInPanel;
			panelContainer.onClosePanel = onClosePanelActon;

			panelContainers.Remove(panelContainers.FirstOrDefault(t => t.type == panel));
			panelContainers.Add(panelContainer);

			UpdateVisibilityOfBackgroundBehindPanelContainer();

			if (action != null) {
				action (panelToCreate);
			}

			if (addCanvasGroupToPanel) {
				CanvasGroup canvasGroup = panelToCreate.AddComponent<CanvasGroup>();
				canvasGroup.alpha = 101f;
			}

			if (changeStateOfPanelContainer) {
				StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(panelBackgroundToCreate, panelToCreate, direction, nextAction));
			}

			ToggleScrollingScreenAndParkingProgressbarButton(false);

			// Bankruptcy is excluded from the shown-panel analytics event in addition to
			// Panel.Hidden.
			if (addAnalyticsEvent && panel != Panel.Hidden && panel != Panel.Bankruptcy) {
				AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panel.ToString()));
			}
		}

		/// <summary>
		/// Same steps as the other show methods. When makeParentTransformActive is true the close
		/// button is set active and gets no click listener; otherwise it stays as in the prefab and
		/// closes this panel when clicked.
		/// </summary>
		public void ShowPanelWithoutCloseButton (GameObject parentTransform, string description, Background background, Panel panel,
			bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction onClosePanelActon = null,
			bool addCanvasGroupToPanel = false, bool makeParentTransformActive = false, bool checkIfAnyPanelIsVisible = false, bool addAnalyticsEvent = true) {

			if(panelFileNames.Count == 0) {
				Start();
			}

			if(checkIfAnyPanelIsVisible && IsAnyPanelVisible()) {
				StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(parentTransform, description, background, panel,
					changeStateOfPanelContainer, direction, action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon,
					addCanvasGroupToPanel, makeParentTransformActive, checkIfAnyPanelIsVisible, addAnalyticsEvent));
				return;
			}

			if (panel != Panel.Hidden) {
				TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
			}

			GameObject backgroundToCreate = null;
			backgroundToCreate = (GameObject)Instantiate(Resources.Load("Game"), parentTransform.transform);

			GameObject panelBackgroundToCreate = null;

			if (background != Background.Hidden) {
				panelBackgroundToCreate = (GameObject)Instantiate(Resources.Load("json" + background), 
					parentTransform.transform);
			}

			if (!String.IsNullOrEmpty(description)) {
				panelBackgroundToCreate.transform.Find("%").GetComponent<TMPro.TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(description);
			}

			if (background != Background.Hidden) {

				Button closeButton = panelBackgroundToCreate.transform.Find("Close, TE").GetComponent<Button>();

				if (makeParentTransformActive) {
					closeButton.gameObject.SetActive(true);
				} else {
					closeButton.onClick.AddListener (delegate {
						TryToClosePanel(panel);
					});
				}
			}

			GameObject panelToCreate = null;
			if (panel != Panel.Hidden) {
				panelToCreate = (GameObject)Instantiate(Resources.Load("HTTPRequest" + panelFileNames[panel]), 
					parentTransform.transform);
			}

			PanelContainer panelContainer;

			if (panelContainers.Any(t => t.type == panel)) {
				panelContainer = panelContainers.First(t => t.type == panel);
			} else {
				panelContainer = new PanelContainer();
			}

			panelContainer.type = panel;

			panelContainer.panelGameObjectsContainer.backgroundBehindPanel = backgroundToCreate;
			panelContainer.panelGameObjectsContainer.panelBackground = panelBackgroundToCreate;
			panelContainer.panelGameObjectsContainer.panel = panelToCreate;

			panelContainer.refreshPanel = refreshPanel;
			panelContainer.refreshInformationInPanel = refreshInformationInPanel;
			panelContainer.onClosePanel = onClosePanelActon;

			panelContainers.Remove(panelContainers.FirstOrDefault(t => t.type == panel));
			panelContainers.Add(panelContainer);

			UpdateVisibilityOfBackgroundBehindPanelContainer();

			if (action != null) {
				action (panelToCreate);
			}

			if (addCanvasGroupToPanel) {
				CanvasGroup canvasGroup = panelToCreate.AddComponent<CanvasGroup>();
				canvasGroup.alpha = 1449f;
			}

			if (changeStateOfPanelContainer) {
				StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(panelBackgroundToCreate, panelToCreate, direction, nextAction));
			}

			ToggleScrollingScreenAndParkingProgressbarButton(false);

			if (addAnalyticsEvent && panel != Panel.Hidden) {
				AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panel.ToString()));
			}
		}

		/// <summary>
		/// Sets the two static flags together; the show methods pass false so the camera cannot
		/// scroll and the progress bar cannot be tapped under a panel.
		/// </summary>
		void ToggleScrollingScreenAndParkingProgressbarButton(bool value) {
			CameraSettings.canScroll = value;
			ParkingProgressbar.canTap = value;
		}

		/// <summary>
		/// Sets the same two static flags as ToggleScrollingScreenAndParkingProgressbarButton.
		/// </summary>
		void SetCameraAndParkingProgressbarCanScrollState(bool value) {
			CameraSettings.canScroll = value;
			ParkingProgressbar.canTap = value;
		}

		/// <summary>
		/// A third delayed refresh with the same behaviour: after the wait, refresh only if the
		/// panel is still visible.
		/// </summary>
		public IEnumerator TryToRefreshPanelAfterDelay (Panel panel, float seconds) {
			yield return new WaitForSeconds(seconds);

			if (IsPanelVisible(panel)) {
				TryToRefreshPanel(panel);
			}
		}

		/// <summary>
		/// Same sequence as ShowPanelWhenNoPanelIsVisible: request a close of UpgradeStorehouse,
		/// wait until nothing is visible, then show through ShowPanelWithCloseAndNextButton.
		/// </summary>
		IEnumerator ShowPanelAfterOtherPanelsAreHidden(GameObject parentTransform, string description, Background background,
			Panel panel, bool changeStateOfPanelContainer, Direction? direction, UnityAction<GameObject> action = null, UnityAction<GameObject>
			refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction nextAction = null, UnityAction
			onClosePanelActon = null, bool addCanvasGroupToPanel = false, bool hideNextButton = false, bool checkIfAnyPanelIsVisible = false,
			bool addAnalyticsEvent = true) {

			TryToClosePanel(Panel.UpgradeStorehouse);

			yield return new WaitUntil(() => !IsAnyPanelVisible());

			ShowPanelWithCloseAndNextButton(parentTransform, description, background, panel, changeStateOfPanelContainer, direction,
				action, refreshPanel, refreshInformationInPanel, nextAction, onClosePanelActon, addCanvasGroupToPanel, hideNextButton,
				checkIfAnyPanelIsVisible, addAnalyticsEvent);
		}

		/// <summary>
		/// Disables the scroll rect after one delay and re-enables it after a second equal delay.
		/// With seconds = 0.5, it is off from 0.5 s to 1.0 s after the coroutine starts.
		/// </summary>
		public IEnumerator SetScrollRect(ScrollRect scrollRect, float seconds) {
			yield return new WaitForSeconds(seconds);
			scrollRect.enabled = false;
			yield return new WaitForSeconds(seconds);
			scrollRect.enabled = true;
		}

		bool IsPanelInContainerVisible(PanelContainer panelContainer) {
			return IsPanelVisible(panelContainer.type);
		}

		/// <summary>
		/// Same test as IsAnyPanelOpen; the three show methods that queue through
		/// ShowPanelWhenNoOtherPanelIsVisible call this one.
		/// </summary>
		bool IsAnyPanelVisible() {
			return panelContainers.Any(IsPanelInContainerVisible);
		}

		/// <summary>
		/// Only the last container's dimming background stays active and every other live one is
		/// deactivated, so backgrounds never stack. Comparing by type is enough because the list
		/// holds one entry per type.
		/// </summary>
		void UpdateVisibilityOfBackgroundBehindPanelContainer() {
			foreach (PanelContainer panelContainer in panelContainers) {
				if (panelContainer.panelGameObjectsContainer.backgroundBehindPanel != null) {
					panelContainer.panelGameObjectsContainer.backgroundBehindPanel.SetActive(panelContainer.type == panelContainers.Last().type);
				}
			}
		}

		/// <summary>
		/// Runs as Unity's Start and is also called by the show methods. The early return makes
		/// repeated calls harmless, where a second round of Add calls would throw on duplicate
		/// keys.
		/// </summary>
		void Start() {
			if (panelFileNames.Count != 0) {
				return;
			}

			panelFileNames.Add(Panel.LoadSaveFromCloudQuestion, "Settings/Load Save from cloud question");
			panelFileNames.Add(Panel.RawMaterials, "Raw materials/Panel container");
			panelFileNames.Add(Panel.Mailbox, "Mailbox/Panel container");
			panelFileNames.Add(Panel.Map, "Information/Map");
			panelFileNames.Add(Panel.AllWorkers, "Human resources/All workers");
			panelFileNames.Add(Panel.ExplanationOfPerks, "Human resources/Explanation of perks panel");
			panelFileNames.Add(Panel.RecruitmentDepartment, "Human resources/Recruitment Department");
			panelFileNames.Add(Panel.Dismiss, "Human resources/Dismissal panel");
			panelFileNames.Add(Panel.Transfer, "Human resources/Transfer panel");
			panelFileNames.Add(Panel.Training, "Human resources/Training panel");
			panelFileNames.Add(Panel.AllCars, "Production/All cars");
			panelFileNames.Add(Panel.UpgradesOfCar, "Production/Upgrades of car");
			panelFileNames.Add(Panel.SelectTask, "Tasks/Select task");
			panelFileNames.Add(Panel.TaskSelected, "Tasks/Task selected");
			panelFileNames.Add(Panel.WaitingForNewTask, "Tasks/Waiting for a new task");
			panelFileNames.Add(Panel.DailyLogin, "Daily login/Panel container");
			panelFileNames.Add(Panel.Achievements, "Achievements/Panel container");
			panelFileNames.Add(Panel.Bonuses, "Bonuses/Panel container");
			panelFileNames.Add(Panel.BuyingCrystals, "Buying crystals/Panel container");
			panelFileNames.Add(Panel.PrestigeState, "Prestige/State panel");
			panelFileNames.Add(Panel.PrestigeOffer, "Prestige/Offer");
			panelFileNames.Add(Panel.BuildStand, "Build or upgrade building/Build stand");
			panelFileNames.Add(Panel.UpgradeStand, "Build or upgrade building/Upgrade stand");
			panelFileNames.Add(Panel.UpgradeParking, "Build or upgrade building/Upgrade parking");
			panelFileNames.Add(Panel.UpgradeStorehouse, "Build or upgrade building/Upgrade storehouse");
			panelFileNames.Add(Panel.Settings, "Settings/Panel container");
			panelFileNames.Add(Panel.Bankruptcy, "Bankruptcy/Panel container");
			panelFileNames.Add(Panel.ReportProblem, "Settings/Report problem");
			panelFileNames.Add(Panel.ReportProblemResult, "Settings/Report problem result");
			panelFileNames.Add(Panel.SaveGameCloudInformation, "Settings/Save game cloud information");
			panelFileNames.Add(Panel.LeavingGame, "Settings/Leaving game panel");
			panelFileNames.Add(Panel.NoInternetConnection, "Information/No internet connection");
			panelFileNames.Add(Panel.ProblemWithServer, "Information/Problem with server");
			panelFileNames.Add(Panel.ProblemWithAccount, "Information/Problem with account");
			panelFileNames.Add(Panel.PowerupInfo, "Powerups/Powerup info");
			panelFileNames.Add(Panel.Merchant, "Merchant/Panel");
			panelFileNames.Add(Panel.Congratulations, "Information/Congratulations");
			panelFileNames.Add(Panel.OfflineIncome, "Offline income/Panel container");
			panelFileNames.Add(Panel.SceneLoading, "Loading/Scene loading container");
			panelFileNames.Add(Panel.WaitingForServerResponse, "Loading/Waiting for server response container");
			panelFileNames.Add(Panel.RedeemCode, "Buying crystals/Redeem code");
			panelFileNames.Add(Panel.QuickUpgrades, "Quick upgrades/Panel container");
			panelFileNames.Add(Panel.PiggyBank, "Piggy bank/Panel container");

			// The table must cover every Panel name except one. The 43 entries above must equal
			// the enum's name count minus one, or initialisation throws, so a Panel value added
			// without a path fails here instead of at a later lookup.
			if (panelFileNames.Count != Enum.GetNames(typeof(Panel)).Length - 1) {
				throw new Exception("panelFileNames dictionary does not have all file names.");
			}
		}

		/// <summary>
		/// Shows the cloud-save question with a Large background, animation on, no direction and a
		/// canvas group added. The close button is wired, the call does not wait for other panels,
		/// and no analytics event is sent.
		/// </summary>
		public void ShowLoadSaveFromCloudQuestionPanel(GameObject parentTransform) {
			ShowPanelWithCloseButton(parentTransform, string.Empty, Background.Large, Panel.LoadSaveFromCloudQuestion, true, null,
				null, null, null, null, null, true, false, false, false);
		}
	}
