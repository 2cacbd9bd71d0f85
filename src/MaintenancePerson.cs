using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The employed maintenance worker walks from here to a stand that needs an inspection, repairs it and walks back.
/// </summary>
public class MaintenancePerson : Singleton<MaintenancePerson>
{
    [HideInInspector] public float walkingTimeInSeconds = 2f;
    [HideInInspector] public float repairTimeInSeconds = 5f;

    private Stand standInRepair;

    public void TryToMoveToStand(Stand stand)
    {
        Worker worker = Singleton<HumanResources>.Instance.GetMaintenanceWorker();
        if (stand == null || standInRepair != null || worker == null || worker.trains || stand.upgradingInProgress)
        {
            return;
        }

        standInRepair = stand;
        StartCoroutine(Repair(worker));
    }

    private IEnumerator Repair(Worker worker)
    {
        GameObject person = (GameObject)Instantiate(Resources.Load("Animations/Worker animation"), transform);
        person.transform.DOMove(standInRepair.transform.position, walkingTimeInSeconds);
        // A faster worker repairs sooner: 5 s at speed 0, 3 s at the top speed of 20.
        yield return new WaitForSeconds(walkingTimeInSeconds + repairTimeInSeconds - worker.characteristics.speed / 10f);

        if (standInRepair != null && standInRepair.StandWillSoonRequireMaintenance() && !standInRepair.upgradingInProgress)
        {
            standInRepair.RepairCompleted();
        }

        person.transform.DOMove(transform.position, walkingTimeInSeconds);
        yield return new WaitForSeconds(walkingTimeInSeconds);
        Destroy(person);
        standInRepair = null;
        TryToMoveToStand(Singleton<ProductionController>.Instance.GetStandWhichRequiresRepair());
    }
}
