using UnityEngine;
using System.Collections;

public abstract class Powerup : MonoBehaviour {

    // Give the powerup a name
    [HideInInspector] public string powerupName;
    // Give the powerups an ID for analytics
    public string powerupId;

    // Make it appear on screen for X seconds
    [SerializeField]
    protected int displayDuration;

    // Make it appear once every X seconds min
    [SerializeField]
    protected int frequencyMin;

    // Make it appear once every X seconds max
    [SerializeField]
    protected int frequencyMax;

    // Store the level block it spawns on top of
    protected GameObject spawnBlock;

    // The animation object spawned to show the powerup
    protected GameObject animation;

    // Coroutine to wait to show
    protected IEnumerator waitToShowRoutine;

    // Coroutine to wait to hide
    protected IEnumerator waitToHideRoutine;

    // Abstract method to prepare the next powerup
    public abstract void Prepare();

    // Abstract method to apply the bonus on activation
    protected abstract void OnActivateBonus();

    // Abstract method to randomize the powerup's position
    protected abstract void SetRandomPosition();

    // The powerup is going to hide and return to its cache
    protected abstract void OnAboutToHide();

    // nullify the powerup properties for next use
    protected abstract void OnHidden();
    
    // Call to prepare the next iteration of the powerup
    protected abstract void PrepareNext();

    // Show the powerup
    protected abstract void Show();

    // Hide the powerup
    protected abstract void Hide();

    // Load/spawn the necessary animation to show
    protected abstract void LoadAnimation();

    // Unload the animation used to show
    protected abstract void UnloadAnimation();

    // Generate a random number within the min/max frequency
    protected abstract float RandomizeTimeout();

    // Call to start the show process
    protected abstract IEnumerator WaitToShow();

    // Call to start hiding the powerup
    protected abstract IEnumerator WaitToHide();

    // Cache of spots the powerup can spawn on
    protected System.Collections.Generic.List<Transform> spawnPoints;
}
