/*
 * Tracks the stock of one raw material, numbered from 1, that feeds the stand at index number
 * minus one. Start registers it with the storehouse and loads its saved quantity. Add is the path
 * that changes the quantity: it updates the stand's state, refreshes quick buttons and saves the
 * count. Substract goes through Add with a negative amount.
 */
using System.Collections;
using UnityEngine;

public class RawMaterial : MonoBehaviour {
    public int number;
    [HideInInspector] public int quantity;
    public int price;

    private IEnumerator TryToCreateNewSubassembly(float waitTime = 0) 
    {
        if (waitTime > 0)
            yield return new WaitForSeconds (waitTime);

        // Stands are indexed from zero, so number must be at least 1 and within the stand list.
        Stand stand = Singleton<ProductionController>.Instance.stands[number - 1];

        // Only material 1 starts new subassemblies, and only while the first stand holds none.
        if (number == 1 && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(1))
        {
            if (stand.state == StandState.Ready || stand.state == StandState.NoMaterials)
            {
                if (Singleton<ProductionController>.Instance.stands[0].subassembly == null)
                {
                    StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly());
                }
            }
        }
    }

    public void Add (int q) {
        Stand stand = Singleton<ProductionController>.Instance.stands[number - 1];

        // While the stand is Available or Hidden the change is dropped, so nothing is updated or
        // saved.
        if (stand.state == StandState.Available || stand.state == StandState.Hidden) return;
        quantity += q;
        StartCoroutine (TryToCreateNewSubassembly ());

        if (!Singleton<Storehouse>.Instance.IsThereEnoughMaterials (number)) {
            // Only a switch from Ready to NoMaterials passes true to VisualizeState.
            if (stand.state == StandState.Ready) {
                stand.ChangeState (StandState.NoMaterials);
                stand.appearance.VisualizeState (true);
            } else
                stand.appearance.VisualizeState (false);
        } else {
            // When restocked, a stand that still holds a subassembly resumes Production. An empty
            // one returns to Ready and lets a finished previous stand pass its work along.
            if (stand.state == StandState.NoMaterials) {
                if (stand.subassembly == null) {
                    stand.ChangeState (StandState.Ready);

                    Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand (number);
                    if (!stand.IsFirstStand () && previousStand != null && previousStand.subassembly != null && previousStand.productionTaps >= previousStand.productionTapsNeeded)
                        previousStand.ContinueWorkOfProductionLine ();
                } else {
                    stand.ChangeState (StandState.Production);
                }
            }
        }

        // Substract passes negative amounts, so selling skips the forklift and purchase sound. A
        // zero amount still counts as a purchase.
        if (q >= 0) {
            Singleton<Forklift>.Instance.TryToDrive ();
            Singleton<Sounds>.Instance.PlaySound (SoundName.MaterialBought);
        }
        Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands ();
        // The count is stored under number, not number minus one.
        if (Singleton<Storehouse>.Instance.data.rawMaterials.ContainsKey (number)) {
            Singleton<Storehouse>.Instance.data.rawMaterials [number] = quantity;
        } else {
            Singleton<Storehouse>.Instance.data.rawMaterials.Add (number, quantity);
        }
        Singleton<Player>.Instance.SaveStorehouse (Singleton<Storehouse>.Instance.data);
    }

    public void Substract (int q, bool sound = true) {
        // Clamps at zero: quantity 3 with q 5 calls Add(-3), leaving 0.
        if (quantity - q < 0) {
            Add (-quantity);
        } else {
            Add (-q);
        }
        if (sound) Singleton<Sounds>.Instance.PlaySound (SoundName.MaterialSold);
    }

    public int GetPrice (bool basic = false) {
        // With basic set, the bonus, powerup and quick upgrade multipliers are skipped.
        if (basic)
            return System.Convert.ToInt32 (price);
        else
            return System.Convert.ToInt32 (price
                                           * Singleton<Bonuses>.Instance.GetReducingPriceOfRawMaterials ()
                                           * Singleton<PowerupsController>.Instance.GetCheaperRawMaterialsFactor ()
                                           * Singleton<QuickUpgrades>.Instance.GetUpgrade (QuickUpgradeType.RawMaterialPrices)
        );
    }

    public int PriceSell () {
        // A discounted price of 100 sells for 35.
        return Mathf.RoundToInt (GetPrice () * 0.35f);
    }

    private void Start()
    {
        Singleton<Storehouse>.Instance.rawMaterials.Add(number-1, this);
        quantity = Singleton<Player>.Instance.GetRawMaterialQuantity(number);
        if (number == 1)
            StartCoroutine(TryToCreateNewSubassembly(2.5f));
    }
}
