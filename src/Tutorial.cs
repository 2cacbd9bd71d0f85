/*
 * Runs a one-at-a-time tutorial whose steps are listed in Start and loaded from the player's saved
 * tutorial data. Callers ask TryToShow for a step, which may spawn a localized assistant bubble
 * and a hand animation; TryToHide for that same step destroys everything spawned, records the step
 * as shown and saves. The tutorialIsShownNow flag and currentTutorialMessageData tie the two
 * together, so a request made while another step is open is dropped, not queued. Skip sets a
 * persistent flag that blocks every later step and re-enables the buttons locked during the
 * tutorial.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class Tutorial : Singleton<Tutorial>
{
    public GameObject containerForSpriteRendererAnimation;
    /// <summary>
    /// Every object spawned for the open step goes here, including assistants created after a delay
    /// and parking flashes, so that TryToHide can destroy them all at once.
    /// </summary>
    private List<GameObject> routeOfGameobjectsToDestroy = new List<GameObject>();
    private List<TutorialMessageData> allTutorialMassages;
    public List<Button> disabledButtons; //buttons which will be turned off during the game for not evoking steps before it's time
    public List<Image> disabledButtonImages; //buttons which will be turned off during the game for not evoking steps before it's time
    /// <summary>
    /// Grey tint for locked buttons; the activated color is plain white, which leaves the sprite's
    /// own colors unchanged.
    /// </summary>
    private readonly Color colorOfDeactivatedButton = new Color(0.8f, 0.8f, 0.8f);
    private readonly Color colorOfActivatedButton = new Color(1, 1, 1);
    public GameObject skipButton;
    [HideInInspector]
    public bool assistantIsVisible;

    private TutorialData tutorialData; //savedata for access tutorial everywhere in class
    private bool tutorialIsShownNow;
    private TutorialMessageData currentTutorialMessageData;


    public void Skip()
    {
        // Once saved, skip makes TryToShow return at once and makes DisableButton do nothing.
        tutorialData.skip = true;
        Singleton<Player>.Instance.SaveTutorial(tutorialData);
        TryToHide(currentTutorialMessageData.name);
        UpdateButtons(true);
    }

    private void Start()
    {
        // TryToShow calls Start directly when the data is missing, so this guard stops a second
        // build of the list and a second first-step coroutine when Unity later calls Start itself.
        if (tutorialData != null)
            return;

        tutorialData = Player.Instance.tutorialData;
        allTutorialMassages = new List<TutorialMessageData>
        {
            new TutorialMessageData(TutorialStep.EnteringNick, string.Empty, AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.BuildButton, string.Empty, AdditionalAnimationType.Image),
            new TutorialMessageData(TutorialStep.BuildingOfStand1, "Brawo! \n Wybudowałeś swoje pierwsze stanowisko. Aktualnie nie ma surowców w magazynie. \n Kliknij w guzik, aby w szybki sposób uzupełnić ten surowiec.", AdditionalAnimationType.SpriteRenderer), 
            new TutorialMessageData(TutorialStep.RawMaterialAtStand, "Aktualnie nie posiadasz pracowników", AdditionalAnimationType.SpriteRenderer), 
            new TutorialMessageData(TutorialStep.StandFinishedProduction, "Brawo! \n Wyprodukowałeś pierwszy podzespół. Zaraz po zjechaniu z linii produkcyjnej zostanie on sprzedany. Na parking będą wjeżdżać tylko w pełni wyprodukowane samochody. \n Kontynuuj budowę podzespołów, aby zarobić na kolejne stanowisko.", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.BuildingOfStand2, "Każde stanowisko ma indywidualny surowiec, który jest potrzebny do rozwinięcia półproduktu - pamiętaj, aby nigdy ich nie zabrakło.", AdditionalAnimationType.Image), 
            new TutorialMessageData(TutorialStep.UpgradeButton, "W tym miejscu możesz modernizować swoje budynki.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.SelectingWorker, "Cecha pracownika oznacza jego mocne strony. Weź je pod uwagę przeglądając listę kandydatów.", AdditionalAnimationType.Image),
            new TutorialMessageData(TutorialStep.RepairOfStand, "Stanowisko wymaga przeglądu, napraw je sam lub zatrudnij konserwatora w dziale personalnym.", AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.WholeProductionLineWasBuilt, "Brawo! \n Zbudowałeś całą linię produkcyjną. Spróbuj wyprodukować swój pierwszy samochód. \n Pamiętaj, aby pilnować stan surowców na każdym stanowisku!", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.CarWasProduced, "Wyprodukowane auta będą trafiać na parking. Modernizuj go, aby zwiększać jego pojemność.", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.CarParked, "Poczekaj chwilę, a na pewno znajdzie się kupiec. Możesz przyśpieszyć sprzedaż klikając tutaj.", AdditionalAnimationType.SpriteRenderer), 
            new TutorialMessageData(TutorialStep.RawMaterials, "Tutaj możesz monitorować stan swoich surowców oraz dokupić je na zapas.", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.TrainingOfWorker, "Gdy pracownik nabierze doświadczenia można wysłać go na szkolenie. Pamiętaj, że w czasie jego trwania nie będzie mógł pracować.", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.Production, "Możesz tutaj ulepszyć produkowany samochód lub zlecić badanie nowego modelu. Niektóre z modeli wymagają \"prestiż\" - możesz go zdobyć dobrze rozwijając firmę i sprzedając ją zainteresowanemu kupcowi.", AdditionalAnimationType.Null), 
            new TutorialMessageData(TutorialStep.Bonuses, "Tutaj możesz wydać swoje kryształy. Pamiętaj, że tylko bonusy permanentne zostaną z tobą na stałe - nawet po prestiżu", AdditionalAnimationType.Null), 
        };

        // Showing the first step waits one frame, after every object's Start has run.
        StartCoroutine(TryToShowFirstTutorialInNextFrame());
    }

    private IEnumerator TryToShowFirstTutorialInNextFrame()
    {
        yield return null;
        TryToShow(TutorialStep.EnteringNick, () => { UpdateButtons(false); });
    }

    public void UpdateButtons(bool enable)
    {
        // The first (disabledButtons.Count - disabledButtonImages.Count) buttons are recolored
        // through their own Image; the rest only change interactable. For example, with 5 buttons
        // and 2 images, buttons 1 to 3 are tinted, buttons 4 and 5 are not, and the 2 listed
        // images are tinted in the second loop. If there are more images than buttons, no button
        // is tinted.
        int buttonNumber = 0;
        foreach (Button disabledButton in disabledButtons)
        {
            buttonNumber++;
            if (enable)
                EnableButton(disabledButton, buttonNumber <= disabledButtons.Count - disabledButtonImages.Count);
            else
                DisableButton(disabledButton, buttonNumber <= disabledButtons.Count - disabledButtonImages.Count);
        }
        // The listed images are tinted even when skip is set, although DisableButton leaves the
        // buttons themselves unlocked in that case.
        foreach (Image disabledButtonImage in disabledButtonImages)
        {
            disabledButtonImage.color = enable ? colorOfActivatedButton : colorOfDeactivatedButton;
        }
    }

    public void TryToShow(TutorialStep tutorialStep, UnityAction action = null, float assistantDelay = 0)
    {
        if (tutorialData == null)
            Start();

        // A step that is already open or already saved as shown is ignored, so callers can request
        // a step each time its trigger happens.
        if (tutorialData.skip || tutorialIsShownNow || tutorialData.shownTutorials.Contains(tutorialStep))
            return;

        tutorialIsShownNow = true;
        skipButton.SetActive(true);

        // The step is looked up by its enum value, so every step passed in needs an entry in the
        // list built in Start.
        currentTutorialMessageData = allTutorialMassages.FirstOrDefault(tutMessageData => tutMessageData.name == tutorialStep);

        // Steps with an empty message, such as EnteringNick and BuildButton, show only the hand
        // animation and no assistant.
        bool tutorialMessageExists = currentTutorialMessageData.message != string.Empty;
        if (tutorialMessageExists)
        {
            StartCoroutine(ShowAssistant(assistantDelay));
            // The flag is set as soon as the assistant is scheduled, even though the assistant
            // itself appears only after assistantDelay.
            assistantIsVisible = true;
        }

        if (currentTutorialMessageData.name == TutorialStep.EnteringNick)
            UpdateButtons(false);

        GameObject handAnimation = null;

        if (currentTutorialMessageData.additionalAnimationType == AdditionalAnimationType.SpriteRenderer)
        {
            // Hands of the SpriteRenderer type go under the world-space container, and Image hands
            // go under this object's transform. AdditionalAnimationType.Null spawns no hand.
            handAnimation = (GameObject)Instantiate(Resources.Load("Animations/Tutorial hand sprite renderer"), containerForSpriteRendererAnimation.transform);
        }
        else if (currentTutorialMessageData.additionalAnimationType == AdditionalAnimationType.Image)
        {
            handAnimation = (GameObject)Instantiate(Resources.Load("Animations/Tutorial hand image"), transform);
        }

        if (handAnimation != null)
        {
            // The animator state is the step name plus a suffix. For example, BuildButton plays
            // "BuildButton Tutorial hand", so each step that has a hand needs a state with that
            // exact name.
            handAnimation.GetComponent<Animator>().Play(currentTutorialMessageData.name + " Tutorial hand");
            routeOfGameobjectsToDestroy.Add(handAnimation);
        }

        // The callback runs only when the step is actually shown, not when one of the early
        // returns drops it.
        action?.Invoke();
    }

    public IEnumerator TryToShowWithDelay(TutorialStep tutorialStep)
    {
        //this is to delay assistant appearance till next animation of standsAppearanceAnimation is finished
        yield return new WaitForSeconds(0.5f);
        TryToShow(tutorialStep);
    }

    IEnumerator ShowAssistant(float assistantDelay)
    {
        yield return new WaitForSeconds(assistantDelay);

        GameObject assistant = (GameObject)Instantiate(Resources.Load("Animations/Assistant animation"), transform);
        GameObject message = assistant.transform.Find("Message").gameObject;
        // The stored message text is passed to the localization manager as the key, and its
        // translation is shown.
        message.GetComponent<TMPro.TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(currentTutorialMessageData.message);

        // Both the bubble text and the Close button hide the step. The lambdas read
        // currentTutorialMessageData when clicked, not when created.
        message.AddComponent<Button>().onClick.AddListener(() => { TryToHide(currentTutorialMessageData.name); });
        assistant.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => { TryToHide(currentTutorialMessageData.name); });

        routeOfGameobjectsToDestroy.Add(assistant);
    }

    public IEnumerator ShowStandWorkAnimation(StandAppearance standAppearance)
    {
        // The first progress bar starts after half a cycle (0.9625 s), then restarts every 1.925
        // s. The loop stops at the first check after TryToHide clears tutorialIsShownNow.
        float animationTime = 1.925f;
        float halfOfAnimationTime = animationTime / 2f;
        yield return new WaitForSeconds(halfOfAnimationTime);

        while (tutorialIsShownNow)
        {
            standAppearance.progressbar.StartAnimation();
            yield return new WaitForSeconds(animationTime);
        }
    }

    public void ShowParkingFlashAnimation()
    {
        GameObject parkingFlash = (GameObject)Instantiate(Resources.Load("Animations/Parking flash"), containerForSpriteRendererAnimation.transform);
        // The flash is destroyed only by the next successful TryToHide, so it stays on screen
        // until a step is closed.
        routeOfGameobjectsToDestroy.Add(parkingFlash);
    }

    public void TryToHide(TutorialStep tutorialStep)
    {
        // A hide request for any step other than the open one does nothing, so a stale trigger
        // cannot close the current step.
        if (currentTutorialMessageData != null && currentTutorialMessageData.name == tutorialStep)
        {
            for (int index = 0; index < routeOfGameobjectsToDestroy.Count; index++)
            {
                Destroy(routeOfGameobjectsToDestroy[index]);
            }
            // The list is cleared because Destroy only marks the objects for removal, and stale
            // references must not carry over to the next step.
            routeOfGameobjectsToDestroy.Clear();

            tutorialIsShownNow = false;
            skipButton.SetActive(false);
            // Recording the step here makes later TryToShow calls for it return at once, and the
            // save keeps that across sessions.
            tutorialData.shownTutorials.Add(tutorialStep);
            Singleton<Player>.Instance.SaveTutorial(tutorialData);
            assistantIsVisible = false;
        }
    }

    public void EnableButton(Button button, bool isImage)
    {
        button.interactable = true;
        if (isImage)
            button.GetComponent<Image>().color = colorOfActivatedButton;
    }

    public void DisableButton(Button button, bool isImage)
    {
        // After a skip the buttons are never locked, so a later UpdateButtons(false) cannot trap
        // the player.
        if (tutorialData.skip)
            return;
        button.interactable = false;
        if (isImage)
            button.GetComponent<Image>().color = colorOfDeactivatedButton;
    }
}
