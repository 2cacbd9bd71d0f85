/*
 * A debug panel for the game. It shows a frame-rate counter and the active API environment, and at
 * start it builds extra buttons from Resources prefabs. Its public handlers change player money,
 * game time, stands, workers, cars and server flags through other singletons. Toggle handlers copy
 * a toggle's isOn into a public flag; the shorter-time toggle also sets the static
 * isDelayForApiOn. Handlers that switch scenes set a static flag before loading the Game scene.
 * Adding and selling cars run as coroutines that wait one second between cars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Testing : Singleton<Testing>
{
    public GameObject buttonsContainer;
    public Text fps;
    public Button hideShowButtonsButtons;
    public Text hideShowButtonsText;
    public Toggle shorterTimeToggle;
    public Toggle singleTapToggle;
    public Toggle dailyLoginShorterTimeToggle;
    public Toggle serverErrorToggle;
    public Toggle overUIToggle;
    public Text apiText;

    public const float apiDelay = 10;
    public static bool isDelayForApiOn = false;
    public const bool ignoreServerTime = false;
    /// <summary>
    /// apiResponseDelayMax is bound to apiDelay, so the response delay range is 1 to 10 seconds.
    /// </summary>
    public const float apiResponseDelayMin = 1, apiResponseDelayMax = apiDelay;
    public static string testID = string.Empty;

    [HideInInspector] public bool shorterTime;
    [HideInInspector] public bool singleTap;
    [HideInInspector] public bool dailyLoginShorterTime;
    [HideInInspector] public bool serverError;
    /// <summary>
    /// Only AddCompanyPoints changes this here; it starts at zero.
    /// </summary>
    [HideInInspector] public int companyPoints;
    bool hideButtons;

    private void Update()
    {
        // smoothDeltaTime is averaged over frames, and the int cast truncates. For example, 0.016
        // s gives 62.5, which is shown as 62.
        fps.text = ((int) (1 / Time.smoothDeltaTime)).ToString();
    }

    private void Start()
    {
        // The button container starts hidden every time the panel starts.
        buttonsContainer.SetActive(false);
        apiText.text = ApiManager.stage ? "stage" : "prod";
        AddInstantiatedButtons();
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string screenshot = String.Empty;
            if (!string.IsNullOrEmpty(screenshot))
            {
                byte[] texBytes = System.Convert.FromBase64String(screenshot);
                File.WriteAllBytes("screenshot.png", texBytes);
            }
        }
    }

    public void ButtonsOverUI()
    {
        // UI draws siblings in order, so the last sibling is drawn over the rest of its parent's
        // children.
        if (overUIToggle.isOn)
            transform.SetAsLastSibling();
        else
            transform.SetAsFirstSibling();
    }

    void AddInstantiatedButtons()
    {
        // Each label is also the name of the prefab that AddButton loads, so a label must match a
        // prefab under Panels/Testing buttons.
        AddButton("Remove sounds of buttons", Singleton<Sounds>.Instance.RemoveSoundsOfButtons);
        AddButton("Release pool", Singleton<Sounds>.Instance.ReleasePool);
        AddButton("Remove auth token", () => { Singleton<SaveGame>.Instance.Remove("authToken"); });
        AddButton("Unlock all cars", UnlockAllCars);
        AddButton("Error", () =>
        {
            int index = 0;
            int var = 0;
            // Integer division by zero throws DivideByZeroException when this button is clicked.
            var /= index;
        });
    }

    void AddButton(string name, UnityAction method)
    {
        // New buttons go under the Container child, so HideShowButtons also shows and hides them.
        Button button =
            ((GameObject)Instantiate(Resources.Load("Panels/Testing buttons/" + name), transform.Find("Container"))).GetComponent<Button>();
        button.onClick.AddListener(method);
    }

    public void ToggleApi()
    {
        // The Game scene is reloaded so the new stage value is used from a fresh scene.
        ApiManager.stage = !ApiManager.stage;
        SceneManager.LoadScene("Game");
        // SceneManager.LoadScene takes effect on the next frame, so Player.Load runs while the
        // current scene is still loaded.
        Singleton<Player>.Instance.Load();
    }

    public void Powerups()
    {
        // The flag is set before the reload so the Game scene starts in testing mode.
        PowerupsController.isTestingMode = true;
        SceneManager.LoadScene("Game");
        Singleton<Player>.Instance.Load();
    }

    public void ResetSavegame()
    {
        SaveGame.ClearSavedGame();
        SceneManager.LoadScene("Register");
    }

    public void AddAvailableTraining()
    {
        Singleton<HumanResources>.Instance.AddAvailableTrainingForAllWorkers(10);
    }

    public void HideShowButtons()
    {
        hideButtons = !hideButtons;
        hideShowButtonsText.text = hideButtons ? "Show buttons" : "Hide Buttons";
        // Only direct children of Container are visited, and only those with a Button or Toggle
        // are switched.
        foreach (Transform t in gameObject.transform.Find("Container"))
        {
            if (t.GetComponent<Button>() != null || t.GetComponent<Toggle>() != null)
            {
                // The hide/show button itself is never hidden, so the panel can always be
                // restored.
                if (t != hideShowButtonsButtons.transform)
                    t.gameObject.SetActive(!hideButtons);
            }
        }
    }

    public void AddDay()
    {
        // One day is 24 hours, while ChangeShifts moves the clock by 8 hours, which is one shift.
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(24);
        OnAddedTime();
    }

    public void ChangeShifts()
    {
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(8);
        OnAddedTime();
    }

    public static void OnGameWasStarted()
    {
        ApiManager.stage = false;
    }

    public static bool ShouldShowGamesOfferFaster()
    {
        return false;
    }

    void OnAddedTime()
    {
        // The zero arguments make the payout and training updates run at once, as if the elapsed
        // time had passed normally.
        StartCoroutine(Singleton<HumanResources>.Instance.PayToWorkers(0f));
        StartCoroutine(Singleton<HumanResources>.Instance.AddAvailableTrainingToWorkers(0f));
    }

    public void BuildAllStands()
    {
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            // Only stands in the Available or Hidden state are completed; stands in any other
            // state are left as they are.
            if (stand.state == StandState.Available || stand.state == StandState.Hidden)
                stand.BuildingCompleted();
        }
    }

    public void UpgradeStands()
    {
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            // Unlike BuildAllStands, this completes an upgrade on every stand, whatever its state.
            stand.UpgradingCompleted();
        }
    }

    public void EmployAllWorkers()
    {
        // The candidate pool is refilled only when it is empty.
        if (HumanResources.data.notEmployedWorkers.Count == 0)
            Singleton<HumanResources>.Instance.NewNotEmployedWorkers();

        for (int i = 0; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
        {
            // For i from 0 to numberOfStands - 1, this finds the stand numbered i + 1 and employs
            // the first free worker with the same standName. First throws if no stand or worker
            // matches, so the pool needs a candidate for every stand.
            Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers.First(worker => worker.workInformation.standName == Singleton<ProductionController>.Instance.stands.First(stand => stand.number == i + 1).standName));
        }
        // This also needs a free worker whose standName is "Konserwator", or First throws.
        Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers.First(worker => worker.workInformation.standName == "Konserwator"));
    }

    public void AddCompanyPoints(int amount)
    {
        companyPoints += amount;
    }

    public void UnlockAllCars()
    {
        // Prestige is set to 10 before the development coroutines start for every car.
        Player.SetPrestige(10);

        List<CarInformation> cars = Singleton<Production>.Instance.cars;
        foreach (CarInformation car in cars)
        {
            // A zero argument is passed, so each car's development is ended through the normal
            // completion path.
            StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(car.id, 0));
        }
    }

    public void SetSingleTap()
    {
        singleTap = singleTapToggle.isOn;
    }

    public void SetShorterTime()
    {
        shorterTime = shorterTimeToggle.isOn;
        // The static copy gives instance-free access to the same setting.
        isDelayForApiOn = shorterTime;
    }

    public void DailyLoginShorterTime()
    {
        dailyLoginShorterTime = dailyLoginShorterTimeToggle.isOn;
        // The rewards table is rebuilt and the next reward time is recalculated at once, so the
        // new timing applies without waiting.
        Singleton<DailyLogin>.Instance.AddNewDataToRewardsTable(false, default(DateTime));
        Singleton<DailyLogin>.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
    }

    public void SetTimeScale(float value)
    {
        // 1 is normal speed, 0 pauses scaled time, and 2 runs scaled time twice as fast.
        Time.timeScale = value;
    }

    public void SetServerError()
    {
        serverError = serverErrorToggle.isOn;
    }

    public void SellCars(int amount)
    {
        StartCoroutine(NotImmediatelySellCars(amount));
    }

    public void AddMoney(int amount)
    {
        Player.AddMoney(amount);
    }

    public void AddCrystals(int amount)
    {
        Player.AddCrystals(amount, AnalyticsEvents.SourceOfCrystalEarnings.Testing);
    }

    public void AddPrestige()
    {
        Player.AddPrestige();
    }

    public void SubtractMoney(int amount)
    {
        Player.SubtractMoney(amount);
    }

    public void AddCars(int amount)
    {
        StartCoroutine(NotImmediatelyAddCars(amount));
    }

    public void MoveTopBar()
    {
        float moveY = 140;
        // The offset is cumulative: two calls lower the top bar by 280 units.
        Singleton<TopBar>.Instance.gameObject.GetComponent<RectTransform>().anchoredPosition -=
        new Vector2(0, moveY);
    }

    IEnumerator NotImmediatelySellCars(int amount)
    {
        float delay = 1;
        for (int i = 0; i < amount; i++)
        {
            ParkingCar parkingCar = Singleton<Parking>.Instance.GetRandomCar();
            if (parkingCar != null)
            {
                Singleton<CarSeller>.Instance.SellCar(parkingCar);
                yield return new WaitForSeconds(delay);
            }
            else
            {
                // Selling stops at the first empty lookup, so fewer than amount cars may be sold.
                break;
            }
        }
    }

    IEnumerator NotImmediatelyAddCars(int amount)
    {
        float delay = 1;
        for (int i = 0; i < amount; i++)
        {
            // When no spot is free, that iteration is skipped with no wait, so fewer than amount
            // cars may be added.
            if (Singleton<Parking>.Instance.HasFreeParkingSpots())
            {
                Subassembly subassembly = Singleton<Subassemblies>.Instance.subassemblyPrefab.GetComponent<Subassembly>();
                // The data is set on the prefab's own Subassembly component, and CreateParkingCar
                // then receives that component with the current car.
                subassembly.data = new SubassemblyData();
                subassembly.data.carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
                Singleton<Parking>.Instance.CreateParkingCar(subassembly);

                yield return new WaitForSeconds(delay);
            }
        }
    }
}
