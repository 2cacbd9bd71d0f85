using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ProductionController : Singleton<ProductionController>
{
    public ProductionControllerData data;
    public GameObject qualityControl;

    [HideInInspector] public List<Stand> stands = new List<Stand>();

    [HideInInspector] public int normalAccelerationOfGameTime = 4;
    /// <summary>
    /// Count of registered stands at which AddStand sorts the list and works out each stand's
    /// materials.
    /// </summary>
    [HideInInspector] public int numberOfStands = 5;

    [HideInInspector] public bool canShowTutorial;
    public float upgradeAndBuildFrequency { private set; get; }


    private void Start()
    {
        data = Singleton<Player>.Instance.productionControllerData;

        // True only when at least one stand was saved and none of them is still Available or
        // Hidden, so an empty save never counts as a finished line.
        data.allStandsWereBuilt = data.stands.Count > 0 &&
            !data.stands.Any(savedStand => savedStand.Value.state == StandState.Available || savedStand.Value.state == StandState.Hidden);

        if (data.allStandsWereBuilt) ShowQualityControlStand();

        upgradeAndBuildFrequency = 0.1f;
        Singleton<Parking>.Instance.OnStart();
        StartCoroutine(UpdateCanShowTutorial(1f));
    }

    /// <summary>
    /// Unhides only the first Hidden stand in list order; if none is left, the line is complete, so
    /// it shows quality control, congratulates, adds an era and saves, and only that branch saves.
    /// </summary>
    public void StandWasBuilt()
    {
        data.allStandsWereBuilt = true;

        for (var i = 0; i < stands.Count; i++)
            if (stands[i].state == StandState.Hidden)
            {
                data.allStandsWereBuilt = false;
                stands[i].ChangeState(StandState.Available);

                break;
            }

        if (data.allStandsWereBuilt)
        {
            ShowQualityControlStand();
            Singleton<Congratulations>.Instance.ShowPanel(CongratulationsType.WholeProductionLine, delegate
            {
                Singleton<Tutorial>.Instance.TryToShow(TutorialStep.WholeProductionLineWasBuilt, null, 0f);
            }, null, false);
            Singleton<Era>.Instance.AddEra();
            Singleton<Player>.Instance.SaveProductionController(data);
        }
    }

    private IEnumerator UpdateCanShowTutorial(float delay)
    {
        // The loop runs once: after the delay the flag is set and the coroutine ends.
        while (true)
        {
            yield return new WaitForSeconds(delay);
            canShowTutorial = true;
            yield break;
        }
    }

    public void AddStand(Stand stand)
    {
        stands.Add(stand);

        // Sorting waits until all stands have registered, since they may arrive in any order; the
        // index lookups below rely on this sorted order.
        if (stands.Count == numberOfStands)
        {
            stands = stands.OrderBy(listedStand => listedStand.number).ToList();

            foreach (var listedStand in stands) listedStand.SetMaterialsRequiredToBuildSubassembly();
        }
    }

    /// <summary>
    /// Activates each direct child of qualityControl, not the object itself.
    /// </summary>
    private void ShowQualityControlStand()
    {
        foreach (Transform child in qualityControl.transform) child.gameObject.SetActive(true);
    }

    public bool SubassemblyCanBeMoved(Stand stand)
    {
        // A stand can pass its subassembly on only when it has one and its taps have reached the
        // needed count.
        return stand.subassembly != null && stand.productionTaps >= stand.productionTapsNeeded;
    }

    public Stand GetStand(int standNumber)
    {
        foreach (var stand in stands)
            if (stand.number == standNumber)
                return stand;

        return null;
    }

    public Stand GetStand(string standName)
    {
        foreach (var stand in stands)
            if (stand.standName == standName)
                return stand;

        return null;
    }

    public Stand GetNextStand(int standNumber)
    {
        // Stand numbers start at 1 and are assumed gap-free, so number 3 gives index 3, the fourth
        // stand.
        if (standNumber < stands.Count) return stands[standNumber];

        return null;
    }

    public Stand GetPreviousStand(int standNumber)
    {
        // For number 3 this returns index 1, the second stand; stand 1 has no previous stand.
        if (standNumber - 2 >= 0) return stands[standNumber - 2];

        return null;
    }

    public int GetStandNumber(string standName)
    {
        // Returns 0 when no stand has that name.
        if (!stands.Any(stand => stand.standName == standName)) return 0;

        return stands.First(stand => stand.standName == standName).number;
    }

    public StandState GetDefaultStandState(int standNumber)
    {
        return standNumber == 1 ? StandState.Available : StandState.Hidden;
    }

    public int NumberOfMaterialsRequiredToStartProduction()
    {
        // Uses the first stand in sorted order, so at least one stand must be registered.
        return stands[0].materialsRequiredToBuildSubassembly;
    }

    public Stand GetStandWhichRequiresRepair()
    {
        // Returns the first stand in list order that will soon need maintenance, or null.
        for (var i = 0; i < stands.Count; i++)
            if (stands[i].StandWillSoonRequireMaintenance())
                return stands[i];

        return null;
    }

    public void UpdateQuickButtonsForAllStands()
    {
        foreach (var stand in stands) stand.appearance.UpdateQuickButtons();
    }
}
