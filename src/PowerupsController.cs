/*
 * Collects the scene's plane, gnome, kite and roe powerups and their spawn points, then keeps one
 * of each kind prepared. On Awake it reads container children into lists. Once the
 * quickUpgradesLoadingCompleted event fires, or at Start if a save is already loaded, Prepare
 * picks one random powerup per kind, guarded to run once. Hidden events prepare the next powerup
 * of that kind, and click events are routed by type and id. Active kite and roe powerups are also
 * turned into multiplier factors and IPowerUp objects for other systems.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Production_line.OfflineIncome;

public class PowerupsController : Singleton<PowerupsController>
{
    private const string ShowCountdownCoroutineName = "Countdown";
    /// <summary>
    /// Bounds for GetRandomTestingTimeout; the float Random.Range can return either end.
    /// </summary>
    private const float EditorWaitForTextingTimeoutsMin = 10.0f;
    private const float EditorWaitForTextingTimeoutsMax = 15.0f;
    private const string NotSafePowerupForTestingWarning =
        "Powerups are using shortened testing show up timeouts. Be sure to change `PowerupsController.isTestingMode` to `false` before building APK.";

    public static bool isTestingMode = false; //Don't forget to set it to `false` before building APK

    public static Vector2 initialPosition = new Vector2(-10, 0);
    /// <summary>
    /// Static so other code can read spawn points without the instance; FindPowerupsPositions
    /// clears them first so a reloaded scene does not keep stale transforms.
    /// </summary>
    public static readonly List<Transform> gnomePositions = new List<Transform>();
    public static readonly List<Transform> kitePositions = new List<Transform>();
    public static readonly List<Transform> roePositions = new List<Transform>();

    [SerializeField] private Transform _planePowerupsContainer;
    [SerializeField] private Transform _gnomePowerupsContainer;
    [SerializeField] private Transform _kitePowerupsContainer;
    [SerializeField] private Transform _roePowerupsContainer;

    [SerializeField] private Transform _gnomePositionsContainer;
    [SerializeField] private Transform _kitePositionsContainer;
    [SerializeField] private Transform _roePositionsContainer;

    /// <summary>
    /// One entry per child of the matching container, in child order; for planes the last entry is
    /// the one picked when a super plane is rolled.
    /// </summary>
    private readonly List<PlanePowerup> _planes = new List<PlanePowerup>();
    private readonly List<GnomePowerup> _gnomes = new List<GnomePowerup>();
    private readonly List<KitePowerup> _kites = new List<KitePowerup>();
    private readonly List<RoePowerup> _roes = new List<RoePowerup>();

    /// <summary>
    /// Set in the inspector and used only by ShowManyPlanes, separate from the random picks in
    /// _planes.
    /// </summary>
    [SerializeField] private List<PlanePowerup> manyPlanes;
    /// <summary>
    /// Cached waits reused by ShowManyPlanes so each yield does not allocate a new object.
    /// </summary>
    private readonly WaitForSeconds _waitForEnd = new WaitForSeconds(0.1f);
    private readonly WaitForSeconds _waitForVeryEnd = new WaitForSeconds(3f);

    /// <summary>
    /// Set by Prepare so the Start call and the loading event cannot both prepare a first round.
    /// </summary>
    private bool _isPrepared;

    [HideInInspector] public bool unlimitedTapPowerup;

    public const float chancesForManyPlanes = 50f / 100f;

    protected PowerupsController()
    {
    }

    /// <summary>
    /// Static linear search over the singleton's roes; returns null when no id matches.
    /// </summary>
    public static RoePowerup GetRoePowerupById(string powerupId)
    {
        foreach (var roePowerup in Singleton<PowerupsController>.Instance._roes)
        {
            if (roePowerup.powerupId == powerupId) return roePowerup;
        }

        return null;
    }

    public static KitePowerup GetKitePowerupById(string powerupId)
    {
        foreach (var kitePowerup in Singleton<PowerupsController>.Instance._kites)
        {
            if (kitePowerup.powerupId == powerupId) return kitePowerup;
        }

        return null;
    }

    /// <summary>
    /// Logs the warning on every call so shortened timeouts are noticed.
    /// </summary>
    public static float GetRandomTestingTimeout()
    {
        Debug.LogWarning(NotSafePowerupForTestingWarning);
        return Random.Range(EditorWaitForTextingTimeoutsMin, EditorWaitForTextingTimeoutsMax);
    }

    private void OnEnable()
    {
        // Listeners are paired with removals in OnDisable so a disabled controller ignores these
        // events.
        EventManager.AddListener("quickUpgradesLoadingCompleted", Prepare);
        EventManager.AddListener<string>("powerupHidden", OnPowerupHidden);
        EventManager.AddListener<string, string>("powerupClicked", OnPowerupClicked);
    }


    private void OnDisable()
    {
        EventManager.RemoveListener("quickUpgradesLoadingCompleted", Prepare);
        EventManager.RemoveListener<string>("powerupHidden", OnPowerupHidden);
        EventManager.RemoveListener<string, string>("powerupClicked", OnPowerupClicked);
    }

    /// <summary>
    /// "Plane" and "Fast plane" share one pool, so both re-prepare a plane; unknown types are
    /// ignored.
    /// </summary>
    private void OnPowerupHidden(string powerupType)
    {
        switch (powerupType)
        {
            case "Plane":
                PrepareNextPlanePowerup();
                break;
            case "Fast plane":
                PrepareNextPlanePowerup();
                break;
            case "Kite":
                PrepareNextKitePowerup();
                break;
            case "Roe":
                PrepareNextRoePowerup();
                break;
            case "Gnome":
                PrepareNextGnomePowerup();
                break;
        }
    }


    /// <summary>
    /// Expects the type and id to name a registered powerup.
    /// </summary>
    private void OnPowerupClicked(string powerupType, string powerupId)
    {
        var powerup = FindPowerupById(powerupType, powerupId);
        powerup.OnPowerupClick();
    }

    private DefaultPowerup FindPowerupById(string powerupType, string powerupId)
    {
        switch (powerupType)
        {
            case "Plane":
            case "Fast plane":
                // Fast planes are found in the same list as ordinary planes.
                return _planes.FirstOrDefault(powerup => powerup.powerupId == powerupId);
            case "Gnome":
                return _gnomes.FirstOrDefault(powerup => powerup.powerupId == powerupId);
            case "Kite":
                return _kites.FirstOrDefault(powerup => powerup.powerupId == powerupId);
            case "Roe":
                return _roes.FirstOrDefault(powerup => powerup.powerupId == powerupId);

            default:
                return null;
        }
    }

    private void Awake()
    {
        // Runs before Start, so the lists are filled before Prepare can use them.
        FindPowerupsPositions();
        FindPowerups();
    }

    private void Start()
    {
        // If the game is already loaded, powerups are prepared here; _isPrepared stops the loading
        // event from preparing a second round.
        if (SaveGame.IsGameLoaded()) Prepare();
    }

    /// <summary>
    /// Coroutine that shows the countdown, waits 3 seconds, then prepares every plane in manyPlanes
    /// 0.1 seconds apart before invoking onComplete.
    /// </summary>
    public IEnumerator ShowManyPlanes(UnityAction onComplete)
    {
        ShowPlaneCountdownAnimation();
        yield return _waitForVeryEnd;

        for (var i = 0; i < manyPlanes.Count; i++)
        {
            var plane = manyPlanes[i];
            // Integer Random.Range excludes the upper bound, so the multiplier is 2 to 14.
            plane.SetBonusMultiplier(Random.Range(2, 15));
            // Random.value lies in 0..1, so about one plane in four is fast.
            plane.SetIsFastPlane(Random.value > 0.75f);
            plane.Prepare();
            yield return _waitForEnd;
        }

        onComplete.Invoke();
    }

    private void ShowPlaneCountdownAnimation()
    {
        // Instantiates the "Countdown" prefab from Resources under the PanelManager; first sibling
        // order makes UI draw it beneath the other children.
        var countdown = (GameObject) Instantiate(Resources.Load(ShowCountdownCoroutineName),
            Singleton<PanelManager>.Instance.transform);
        countdown.transform.SetAsFirstSibling();
    }

    public List<IPowerUp> GetPowerUps()
    {
        var powerUps = new List<IPowerUp>();

        // Only roes the player activated count; a bonusFactor of 1.5 becomes a 0.5 bonus, and
        // other roe types are skipped.
        foreach (var v in _roes.Where(p => p.WasActivatedByPlayer()))
        {
            if (v.roePowerupType == RoePowerupType.FasterCarsSelling)
                powerUps.Add(new FasterCarSellingPowerUp((decimal) (v.bonusFactor - 1), v.duration));
            else if (v.roePowerupType == RoePowerupType.FasterCarsProduction)
                powerUps.Add(new FasterCarProductionPowerUp((decimal) (v.bonusFactor - 1), v.duration));
            else if (v.roePowerupType == RoePowerupType.MoreExpensiveCars)
                powerUps.Add(new EarningPowerUp((decimal) (v.bonusFactor - 1), v.duration));
        }

        // Only the first activated cheaper-raw-materials kite is reported; other kite types are
        // not.
        var kitePowerUp =
            _kites.FirstOrDefault(p =>
                p.WasActivatedByPlayer() && p.kitePowerupType == KitePowerupType.CheaperRawMaterials);
        if (kitePowerUp != null)
            powerUps.Add(
                new CheaperResourcesPowerUp((decimal) (kitePowerUp.bonusFactor - 1), kitePowerUp.duration));

        return powerUps;
    }


    private void Prepare()
    {
        if (_isPrepared) return;

        _isPrepared = true;

        PrepareNextPlanePowerup();
        PrepareNextGnomePowerup();

        // Must run before the flags below are read; a kite or roe is not prepared while its bonus
        // is still active.
        PowerupBonuses.Prepare();
        if (!PowerupBonuses.kiteBonusIsActive) PrepareNextKitePowerup();
        if (!PowerupBonuses.roeBonusIsActive) PrepareNextRoePowerup();
    }

    private void FindPowerupsPositions()
    {
        gnomePositions.Clear();
        kitePositions.Clear();
        roePositions.Clear();

        foreach (Transform v in _gnomePositionsContainer) gnomePositions.Add(v);
        foreach (Transform v in _kitePositionsContainer) kitePositions.Add(v);
        foreach (Transform v in _roePositionsContainer) roePositions.Add(v);
    }

    private void PrepareNextPlanePowerup()
    {
        // Percent chance of 33 plus the upgrade value; an upgrade of 10 gives a roll below 43,
        // about 43%.
        var showSuperPlane =
            Random.Range(0, 100f) <
            33f + Singleton<QuickUpgrades>.Instance.GetUpgrade(
                QuickUpgradeType.SuperPlaneChances, false, false);

        // The integer range excludes Count - 1, so with 4 planes a regular pick is index 0 to 2
        // and the super plane is index 3.
        var planeIndex = showSuperPlane ? _planes.Count - 1 : Random.Range(0, _planes.Count - 1);

        var plane = _planes[planeIndex];
        plane.Prepare();
    }

    private void PrepareNextGnomePowerup()
    {
        // The integer range excludes Count, so any gnome can be chosen; the list needs at least
        // one entry.
        var gnomeIndex = Random.Range(0, _gnomes.Count);
        var gnome = _gnomes[gnomeIndex];
        gnome.Prepare();
    }

    private void PrepareNextKitePowerup()
    {
        var kiteIndex = Random.Range(0, _kites.Count);
        var kite = _kites[kiteIndex];
        kite.Prepare();
    }

    private void PrepareNextRoePowerup()
    {
        var roeIndex = Random.Range(0, _roes.Count);
        var roe = _roes[roeIndex];
        roe.Prepare();
    }

    private void FindPowerups()
    {
        // Order of children decides list order, which matters for the super plane slot.
        foreach (Transform point in _planePowerupsContainer)
            _planes.Add(point.GetComponent<PlanePowerup>());

        foreach (Transform point in _gnomePowerupsContainer)
            _gnomes.Add(point.GetComponent<GnomePowerup>());

        foreach (Transform point in _kitePowerupsContainer)
            _kites.Add(point.GetComponent<KitePowerup>());

        foreach (Transform point in _roePowerupsContainer)
            _roes.Add(point.GetComponent<RoePowerup>());
    }

    /// <summary>
    /// Returns 1 when off; otherwise 1 - |1 - bonusFactor|, so 1.3 and 0.7 both give 0.7. Needs a
    /// FasterCarsSelling roe while the flag is on.
    /// </summary>
    public float GetFasterCarsSellingFactor()
    {
        return !RoePowerup.fasterCarsSellingPowerupIsOn
            ? 1
            : 1 -
              Mathf.Abs(1 -
                        _roes.FirstOrDefault(power => power.roePowerupType == RoePowerupType.FasterCarsSelling)
                            .bonusFactor);
    }


    /// <summary>
    /// Same reduction as selling: a bonusFactor of 1.2 gives 0.8.
    /// </summary>
    public float GetCheaperRawMaterialsFactor()
    {
        return !KitePowerup.cheaperRawMaterialsPowerupIsOn
            ? 1
            : 1 -
              Mathf.Abs(
                  1 - _kites.FirstOrDefault(power =>
                      power.kitePowerupType == KitePowerupType.CheaperRawMaterials).bonusFactor);
    }

    public float GetMoreExpensiveCarsFactor()
    {
        // Unlike the reducing factors, the bonusFactor is returned unchanged, so 1.5 means 1.5
        // times.
        return !RoePowerup.moreExpensiveCarsPowerupIsOn
            ? 1
            : _roes.FirstOrDefault(power => power.roePowerupType == RoePowerupType.MoreExpensiveCars).bonusFactor;
    }

    /// <summary>
    /// Returns an additive bonus: 0 when off, 0.5 for a bonusFactor of 1.5.
    /// </summary>
    public float GetHigherTapPowerFactor()
    {
        return !KitePowerup.higherTapPowerPowerupIsOn
            ? 0
            : _kites.FirstOrDefault(power =>
                power.kitePowerupType == KitePowerupType.HigherTapPower).bonusFactor - 1;
    }

    /// <summary>
    /// Same reduction pattern: a bonusFactor of 1.25 gives 0.75.
    /// </summary>
    public float GetFasterCarsProductionFactor()
    {
        return !RoePowerup.fasterCarsProductionPowerupIsOn
            ? 1
            : 1 -
              Mathf.Abs(
                  1 - _roes.FirstOrDefault(power => power.roePowerupType == RoePowerupType.FasterCarsProduction)
                      .bonusFactor);
    }

    /// <summary>
    /// Same reduction pattern, read from the CheaperBuildingsUpgrade kite.
    /// </summary>
    public float GetCheaperBuildingsUpgradeFactor()
    {
        return !KitePowerup.cheaperBuildingsUpgradePowerupIsOn
            ? 1
            : 1 -
              Mathf.Abs(1 - _kites.FirstOrDefault(power =>
                  power.kitePowerupType == KitePowerupType.CheaperBuildingsUpgrade).bonusFactor);
    }
}
