using UnityEngine;
using System.Collections;

/// <summary>
/// Base class for all powerups that are displayed during the game, like the plane.
/// </summary>
public class DefaultPowerup : Powerup
{
    bool visible = false;
    bool activatedByPlayer = false;
    
    /// <summary>
    /// True, if this powerup was picked by the player. False otherwise.
    /// </summary>
    public bool WasActivatedByPlayer()
    {
        return activatedByPlayer;
    }
    
    /// <summary>
    /// Returns the amount of time after we can show the powerup once again.
    /// </summary>
    protected override float RandomizeTimeout ()
    {
        return PowerupsController.isTestingMode && (this is PlanePowerup == false || (this as PlanePowerup).isOneOfManyPlanes == false)
            ? PowerupsController.GetRandomTestingTimeout()
            : UnityEngine.Random.Range(frequencyMin, frequencyMax);
    }
    
    /// <summary>
    /// Randomizes the position of this powerup
    /// </summary>
    protected override void SetRandomPosition ()
    {
        // We choose a random position among all the SpawnLocations that were assigned to this powerup,
        // so that it doesn't always appear in the same place.
        var pos = UnityEngine.Random.Range(0, spawnPoints.Count);
        var randomLocation = spawnPoints[pos];

        if (Singleton<Tutorial>.Instance.assistantIsVisible &&
            this is RoePowerup == true &&
            pos == 0)
        {
            SetRandomPosition();
            return;
        }
        transform.position = randomLocation.position;
    }
    
    /// <summary>
    /// Sets up powerup and starts waiting for the moment it gets shown.
    /// </summary>
    public override void Prepare ()
    {
        waitToShowRoutine = WaitToShow();
        gameObject.SetActive(true);
        StartCoroutine(waitToShowRoutine);
    }

    /// <summary>
    /// First we make sure there are no older animations in this object.
    /// After that we instantiate a new animation.
    /// </summary>
    protected override void LoadAnimation ()
    {
        UnloadAnimation();

        animation =
          (GameObject) Instantiate(
            Resources.Load("Animations/" + powerupName),
            this.transform);
    }

    /// <summary>
    /// Handle destruction of the current animation.
    /// We just destroy it, since default power ups spawn instantly - no need to optimize.
    /// </summary>
    protected override void UnloadAnimation ()
    {
        Destroy(animation);
    }

    /// <summary>
    /// Shows the powerup, plays its sound and waits
    /// for time until it gets hidden. 
    /// </summary>
    protected override void Show ()
    {
        LoadAnimation();
        SetRandomPosition();

        visible = true;

        waitToHideRoutine = WaitToHide();

        StartCoroutine(waitToHideRoutine);

        if (this is PlanePowerup)
            Singleton<Sounds>.Instance.PlaySound(SoundName.PlanePowerUp);
        else if (this is GnomePowerup)
            Singleton<Sounds>.Instance.PlaySound(SoundName.GnomePowerup);
    }

    /// <summary>
    /// Hide the powerup without consequences, useful when player decides to destroy current powerup
    /// or explicity close the window for it.
    /// </summary>
    protected override void Hide ()
    {
        visible = false;
        StopCoroutine(waitToHideRoutine);

        UnloadAnimation();

        // The powerup is off-screen and waits for it's time to get randomized.
        transform.position = PowerupsController.initialPosition;

        gameObject.SetActive(false);

        OnHidden();
        activatedByPlayer = false;
    }

    /// <summary>
    /// Called once the player picked up the powerup; hides it right away.
    /// </summary>
    protected override void OnAboutToHide ()
    {
        Hide();
    }

    /// <summary>
    /// Method to override in case you want to do anything after the powerup has been hidden.
    /// </summary>
    protected override void OnHidden ()
    {
    }

    /// <summary>
    /// Method to override in case you want to do something once player picked up a powerup.
    /// </summary>
    protected override void OnActivateBonus()
    {
    }

    /// <summary>
    /// Method that gets called if player picked up the target before it could get hidden.
    /// </summary>
    public void OnPowerupClick()
    {
        if (visible == false || activatedByPlayer == true)
            return;

        activatedByPlayer = true;

        OnAboutToHide();
        OnActivateBonus();
    }

    /// <summary>
    /// Notifies listeners that this powerup has been hidden.
    /// </summary>
    protected override void PrepareNext ()
    {
        EventManager.TriggerEvent<string>("powerupHidden", powerupName);
    }

    protected override IEnumerator WaitToShow  ()
    {
        var timeout = RandomizeTimeout();
        
        if (this is GnomePowerup)
            timeout = timeout * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.Gnome, false, true);

        yield return new WaitForSeconds(timeout);

        // two different methods of showing a powerup to the user:
        //    1. (50% chance for a single plane) show many small planes
        //    2. otherwise show the powerup itself
        bool displayManyPlanes = this is PlanePowerup && (this as PlanePowerup).isOneOfManyPlanes == false && UnityEngine.Random.value < 0.5f;
        if (displayManyPlanes)
        {
            StartCoroutine(Singleton<PowerupsController>.Instance.ShowManyPlanes(Show));
        }
        else
        {
            Show();
        }
    }

    protected override IEnumerator WaitToHide () {

        yield return new WaitForSeconds(displayDuration);

        Hide();
        PrepareNext();
    }
}
