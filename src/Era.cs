/*
 * Tracks the game's current era, stored in the player's era data, and swaps the turn and road
 * sprites to match it. Start fetches that data and refreshes the sprites one frame later.
 * TryToAddEra raises the era only once every stand and the storehouse reach level thresholds, then
 * saves and redraws.
 */
using UnityEngine;
using System.Collections;

// Manages the stages of the game.
public class Era : Singleton<Era> 
{
    public SpriteRenderer upperTurn;
    public SpriteRenderer lowerTurn;
    public SpriteRenderer storehouseRoad;
    public SpriteRenderer departureRoad;

    [HideInInspector]
    public int maxEra = 5;

    private EraData eraData;
    private int era
    {
        get
        {
            return eraData.era;
        }
    }


    IEnumerator UpdateEraAppearanceInNextFrame()
    {
        // Waits one frame so the first sprite refresh runs after this frame's Start calls.
        yield return null;
        UpdateEraAppearance();
    }

    void UpdateEraAppearance()
    {
        // Eras 0 and 1 share the first turn sprite; era 3 uses index 2.
        int eraAppearance = era > 1 ? era - 1 : 0;

        upperTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/upper/upper turn-0")[eraAppearance];
        lowerTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/lower/lower turn-0")[eraAppearance];
        
        // The max era has no road.
        if(era < maxEra)
        {
            // Unlike the turns, roads are indexed by the era itself.
            storehouseRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road storehouse-0")[era];
            departureRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road departure-0")[era];
        }
    }

    void Start()
    {
        eraData = Player.Instance.eraData;
        StartCoroutine(UpdateEraAppearanceInNextFrame());
    }

    public void AddEra()
    {
        eraData.era++;
        Player.Instance.SaveEra(eraData);

        UpdateEraAppearance();
    }

    int GetMinStandUpgradeLevel()
    {
        // Starts from the first stand's cap, so the result never exceeds it.
        int minStandLevel = ProductionController.Instance.stands[0].maxLevel;

        foreach (Stand stand in ProductionController.Instance.stands)
        {
            if (stand.level < minStandLevel)
            {
                minStandLevel = stand.level;
            }
        }

        return minStandLevel;
    }

    /// <summary>
    /// For era 2, every stand needs level 9 and the storehouse level 19.
    /// </summary>
    public void TryToAddEra()
    {
        // It is not ready.
        if(
            this.era < 1 ||
            this.era >= maxEra ||
            GetMinStandUpgradeLevel() < 5 * this.era - 1 ||
            Storehouse.Instance.level < 10 * this.era - 1
        )
        {
            return;
        }

        AddEra();
    }
}
