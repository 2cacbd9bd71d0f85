/*
 * Restores saved subassemblies at startup and runs a timed loop that makes new ones, each spawned
 * from a prefab under a container and tracked by id. Start walks the saved list: it pays out or
 * parks finished items, respawns the rest, then resumes an interrupted production timer if
 * timeLeft is positive. CreateNewSubassembly counts data.timeLeft down in 0.05-second steps,
 * saving after each step, and spawns one subassembly when the count ends. RemoveSubassembly
 * depends on ids taken from the numberOfCreatedSubassemblies counter.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Subassemblies : Singleton<Subassemblies>
{

    public SubassembliesData data;
    public GameObject subassemblyPrefab;
    /// <summary>
    /// Base production time in seconds, before it is scaled by time scale, bonus and quick-upgrade
    /// multipliers.
    /// </summary>
    private float checkConveyorDelay = 5f;
    public Transform subassembliesContainer;
    /// <summary>
    /// Maps subassembly id to its spawned object; Add throws on a duplicate id, so ids must stay
    /// unique.
    /// </summary>
    public Dictionary<int, GameObject> subassembliesGameObjects = new Dictionary<int, GameObject>();

    /// <summary>
    /// Set when production was skipped because the storehouse was upgrading, and cleared once a
    /// production run passes its start delay.
    /// </summary>
    [HideInInspector] public bool upgradingIsInProgress;

    // Use this for initialization
    void Start()
    {
        data = Player.Instance.subassembliesData;
        for (int i = 0; i < Player.Instance.subassembliesData.subassemblies.Count; i++)
        {
            SubassemblyData item = data.subassemblies[i];
            // Replaces the saved car information with a fresh lookup by its id.
            item.carInformation = Production.Instance.GetCarInformation(item.carInformation.id);
           
            if (item.skipRestOfStands)
            {
                if (!item.wasPaid)
                {
                    PaymentAnimation.Instance.DoNotShowNextAnimation();
                    Player.AddMoney(item.GetPrice(), 0f);
                }
                // RemoveAt shifts later items down, so i-- makes the loop look at index i again,
                // which now holds the next item.
                data.subassemblies.RemoveAt(i);
                i--;
                continue;
            }
            if (item.WasBuilt())
            {
                Parking.Instance.CreateParkingCar(item, false);
                data.subassemblies.RemoveAt(i);
                i--;
                continue;
            }

            CreateSubassembly(item);
        }

        // A positive timeLeft means a saved countdown was cut off, so production resumes.
        if (data.timeLeft > 0)
        {
            StartCoroutine(CreateNewSubassembly(0.5f));

        }
    }

    public IEnumerator CreateNewSubassembly(float time = 0f)
    {
        if (Storehouse.Instance.appearance.storehouseProgressbar.gameObject.activeInHierarchy)
            yield break;
        if (Storehouse.Instance.upgradingInProgress)
        {
            upgradingIsInProgress = true;
            yield break;
        }

        if (time > 0) yield return new WaitForSeconds(time);
        upgradingIsInProgress = false;
        ProductionController.Instance.stands[0].ChangeState(StandState.Production);
        Storehouse.Instance.appearance.CreateNewSubassemblyStarted();
        float timeStep = 0.05f;
        // With timeScale 1 and both multipliers at 1, wholeTime is 5 seconds, or 100 steps of
        // 0.05.
        float wholeTime = checkConveyorDelay / OfflineIncomeManager.timeScale * Bonuses.Instance.GetReduceTimeOfProductPreparationInStorehouse()
                          * QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.StorehouseWorkTime, false, false);
        // A positive timeLeft left over from a save is kept, so the countdown resumes instead of
        // restarting.
        if (data.timeLeft <= 0)
        {
            data.timeLeft = wholeTime;
        }
        while (data.timeLeft >= 0)
        {
            if (OfflineIncomeManager.Instance.isSpeedUpOn())
            {
                float remainingTime = data.timeLeft / OfflineIncomeManager.timeScale;
                // Waits out the rest in one step; setting timeLeft to -wholeTime ends the loop and
                // keeps Start from resuming this timer after a reload.
                data.timeLeft = -wholeTime;
                Player.Instance.SaveSubassemblies(data);
                yield return new WaitForSeconds(remainingTime);
                break;
            }
            data.timeLeft -= timeStep;
            // With wholeTime 5 and timeLeft 4, progress is (5 - 4) / 5 * 100 = 20 percent.
            float percentage = (wholeTime - data.timeLeft) / wholeTime * 100f;
            Storehouse.Instance.appearance.storehouseProgressbar.SetValue(percentage);
            Player.Instance.SaveSubassemblies(data);
            yield return new WaitForSeconds(timeStep);
        }
        Storehouse.Instance.appearance.CreateNewSubassemblyFinished();
        CreateSubassembly();
    }

    void CreateSubassembly()
    {
        GameObject subassembly = Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
        subassembly.transform.SetParent(subassembliesContainer);
        Subassembly sa = subassembly.GetComponent<Subassembly>();
        sa.data.carInformation = Production.Instance.currentlyManufacturedCar;
        sa.MoveToNextWaypoint(false);
        // The id is read before the counter goes up, so ids run 0, 1, 2 and so on.
        sa.data.id = data.numberOfCreatedSubassemblies;
        data.numberOfCreatedSubassemblies++;
        data.subassemblies.Add(sa.data);
        Player.Instance.SaveSubassemblies(data);
        subassembliesGameObjects.Add(sa.data.id, subassembly);
    }

    void CreateSubassembly(SubassemblyData data)
    {
        GameObject subassembly = Instantiate(subassemblyPrefab, subassemblyPrefab.transform.position, Quaternion.identity);
        subassembly.transform.SetParent(subassembliesContainer);
        Subassembly sa = subassembly.GetComponent<Subassembly>();
        data.targetWaypoint--;
        sa.data = data;
        sa.data.carInformation = Production.Instance.GetCarInformation(sa.data.carInformation.id);
        sa.MoveToNextWaypoint(true);
        sa.UpdateSavedAppearanceFullUpgrade();
        subassembliesGameObjects.Add(data.id, subassembly);
    }

    public void RemoveSubassembly(int id)
    {
        // The dictionary indexer throws if the id is not tracked.
        Destroy(subassembliesGameObjects[id]);
        subassembliesGameObjects.Remove(id);
    }

    public void Save()
    {
        Player.Instance.SaveSubassemblies(data);
    }
}
