/*
 * Holds one worker's hiring data, perk, stat caps and current stats, and derives training state
 * and pay from them. The two-argument constructor fills name, perk, training allowance and base
 * wages from the HumanResources singleton, then sets stat caps from the perk, so the perk must be
 * set before the caps. The cap tables and wage formulas read the perk through remapping getters,
 * each of which swaps one perk value for another before the comparison. Training checks compare
 * current stats either to the per-worker caps or to the fixed ceiling TOP. Several methods match
 * the stand name in the work information against fixed strings.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class Worker
{
    /// <summary>
    /// Assigned from the shared idCounter only by the two-argument constructor; the parameterless
    /// constructor leaves it at 0.
    /// </summary>
    public int id;
    public string name;
    public int availableTraining;
    /// <summary>
    /// Base pay that each wage method starts from; it is returned unchanged when that method's perk
    /// test matches or the stats sum to zero.
    /// </summary>
    public int wages;
    /// <summary>
    /// Raw stored perk, serialized in place of Perk; it may hold SpeedAtOneShift, which the Perk
    /// property and several GetPerk methods report as another value.
    /// </summary>
    public Perks perk;
    public WorkInformation workInformation;
    /// <summary>
    /// Current stats and their caps; the cap methods write the caps, and the training and wage
    /// checks read both.
    /// </summary>
    public Characteristics characteristics;
    public Training trainingInformation;
    public Dates dates;
    public bool trains;
    public bool hiredByPayingCrystals;

    /// <summary>
    /// Shared by all instances and post-incremented, so the first worker built with the
    /// two-argument constructor gets id 0, the next 1, and so on; as a static initializer it
    /// restarts at 0 with each run.
    /// </summary>
    static int idCounter = 0;
    /// <summary>
    /// Absolute stat ceiling; caps are fractions of it with integer division, so TOP / 3 is 6, TOP
    /// / 6 is 3, and TOP / 7 and TOP / 8 are both 2.
    /// </summary>
    static int TOP = 20;
    
    /// <summary>
    /// Excluded from JSON so only the perk field is written; reading maps SpeedAtOneShift to
    /// RemovedAfterTraining, while writing stores the value unchanged.
    /// </summary>
    [JsonIgnore]
    public Perks Perk { get => (perk == Perks.SpeedAtOneShift) ? Perks.RemovedAfterTraining : perk; set => perk = value; }
    
    /// <summary>
    /// Order matters: the perk is assigned before SetMaxCharacteristics, which reads it to pick
    /// caps; the crystal flag goes to HumanResources for perk and training allowance and is stored
    /// on the worker only at the end.
    /// </summary>
    public Worker(string prefab, bool hiredByPayingCrystals)
    {
        workInformation.standName = prefab;
        id = idCounter++;
        name = Singleton<HumanResources>.Instance.GetRandomName();
        Perk = Singleton<HumanResources>.Instance.GetPerk(hiredByPayingCrystals);
        availableTraining = Singleton<HumanResources>.Instance.GetAvailableTraining(hiredByPayingCrystals);
        wages = Singleton<HumanResources>.Instance.GetWages();
        SetMaxCharacteristics();
        this.hiredByPayingCrystals = hiredByPayingCrystals;
    }

    /// <summary>
    /// Sets no fields, so id, wages and caps keep their defaults and idCounter is not advanced.
    /// </summary>
    public Worker()
    {
    }

    /// <summary>
    /// Each GetPerk variant swaps one stored value for another and returns every other perk
    /// unchanged; this one and GetPerk2 turn SpeedAtOneShift into Retiree.
    /// </summary>
    public Perks GetPerk()
    {
        return (perk == Perks.SpeedAtOneShift) ? Perks.Retiree : perk;
    }

    public Perks GetPerk2()
    {
        return (perk == Perks.SpeedAtOneShift) ? Perks.Retiree : perk;
    }

    /// <summary>
    /// Turns Speed into Accuracy.
    /// </summary>
    public Perks GetPerk3()
    {
        return (perk == Perks.Speed) ? Perks.Accuracy : perk;
    }

    /// <summary>
    /// Same mapping as the Perk getter.
    /// </summary>
    public Perks GetPerk4()
    {
        return (perk == Perks.SpeedAtOneShift) ? Perks.RemovedAfterTraining : perk;
    }

    /// <summary>
    /// Turns Speed into Outstanding.
    /// </summary>
    public Perks GetPerk5()
    {
        return (perk == Perks.Speed) ? Perks.Outstanding : perk;
    }

    /// <summary>
    /// Turns SpeedAtOneShift into Outstanding.
    /// </summary>
    public Perks GetPerk6()
    {
        return (perk == Perks.SpeedAtOneShift) ? Perks.Outstanding : perk;
    }

    /// <summary>
    /// Turns SpeedAtOneShift into Loyalty.
    /// </summary>
    public Perks GetPerk7()
    {
        return (perk == Perks.SpeedAtOneShift) ? Perks.Loyalty : perk;
    }

    /// <summary>
    /// Turns Speed into Strength.
    /// </summary>
    public Perks GetPerk8()
    {
        return (perk == Perks.Speed) ? Perks.Strength : perk;
    }

    /// <summary>
    /// All SetPerk variants write the raw field directly, so the stored value may come back
    /// remapped when read through Perk or a GetPerk method.
    /// </summary>
    public void SetPerk(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk2(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk3(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk4(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk5(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk6(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk7(Perks newPerk)
    {
        perk = newPerk;
    }

    public void SetPerk8(Perks newPerk)
    {
        perk = newPerk;
    }

    /// <summary>
    /// Picks caps from Perk in a first-match chain; a perk matching no branch leaves the caps as
    /// they were. With TOP at 20, Accuracy gives accuracy/speed/strength caps of 20/10/10, and
    /// Retiree gives 10/10/0.
    /// </summary>
    public void SetMaxCharacteristics()
    {
        if (Perk == Perks.Retiree)
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = 0;
        }
        else if (Perk == Perks.Loyalty)
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = TOP / 2;
        }
        else if (Perk == Perks.Accuracy)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = TOP / 2;
        }
        else if (Perk == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 2;
        }
        else if (Perk == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = TOP;
        }
        else if (Perk == Perks.Outstanding)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }

    /// <summary>
    /// Another first-match cap table, each test reading the perk through a different remapping
    /// getter. counter stays 0, so TOP / Math.Max(counter, 1) is TOP / 1 = 20; the Max keeps the
    /// divisor from being zero.
    /// </summary>
    public void DetermineMaxCharacteristics()
    {
        int counter = 0;
        if (GetPerk5() == Perks.Loyalty)
        {
            characteristics.maxAccuracy = TOP / 3;
            characteristics.maxSpeed = TOP / Math.Max(counter, 1);
            characteristics.maxStrength = 0;
        }
        else if (GetPerk8() == Perks.Strength)
        {
            // GetPerk8 reports Speed as Strength, so a stored Speed as well as Strength can land
            // here; caps become 20/4 = 5, 20/5 = 4 and 20/6 = 3.
            characteristics.maxAccuracy = TOP / 4;
            characteristics.maxSpeed = TOP / 5;
            characteristics.maxStrength = TOP / 6;
        }
        else if (GetPerk2() == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 5;
            characteristics.maxStrength = TOP / Math.Max(counter, 1);
        }
        else if (GetPerk2() == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 4;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 6;
        }
        else if (GetPerk6() == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP / 6;
            characteristics.maxSpeed = TOP / 4;
            characteristics.maxStrength = TOP;
        }
        else if (GetPerk7() == Perks.Outstanding)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }

    /// <summary>
    /// Same pattern with other divisors: Loyalty yields accuracy 20/7 = 2, speed 20/8 = 2 and
    /// strength 0. The final test reads Perk rather than GetPerk, so there a stored SpeedAtOneShift
    /// is not treated as Retiree.
    /// </summary>
    public void DetermineMaxCharacteristics2()
    {
        int counter = 0;
        if (GetPerk() == Perks.Loyalty)
        {
            characteristics.maxAccuracy = TOP / 7;
            characteristics.maxSpeed = TOP / 8;
            characteristics.maxStrength = 0;
        }
        else if (GetPerk() == Perks.Outstanding)
        {
            characteristics.maxAccuracy = TOP / 6;
            characteristics.maxSpeed = TOP / Math.Max(counter, 1);
            characteristics.maxStrength = TOP / 4;
        }
        else if (GetPerk8() == Perks.Speed)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 7;
            characteristics.maxStrength = TOP / 5;
        }
        else if (GetPerk6() == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 5;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 1;
        }
        else if (GetPerk() == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP / 4;
            characteristics.maxSpeed = TOP / 7;
            characteristics.maxStrength = TOP;
        }
        else if (Perk == Perks.Retiree)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }

    /// <summary>
    /// Needs no counter; a Speed perk stops at the first branch with caps 20/6 = 3, 20/8 = 2 and a
    /// flat 1 for strength.
    /// </summary>
    public void DetermineMaxCharacteristics3()
    {
        if (Perk == Perks.Speed)
        {
            characteristics.maxAccuracy = TOP / 6;
            characteristics.maxSpeed = TOP / 8;
            characteristics.maxStrength = 1;
        }
        else if (GetPerk2() == Perks.Speed)
        {
            // TOP / 1 and TOP / 2 give 20 and 10.
            characteristics.maxAccuracy = TOP / 5;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = TOP / 1;
        }
        else if (GetPerk6() == Perks.Speed)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 1;
            characteristics.maxStrength = TOP / 2;
        }
        else if (GetPerk7() == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 4;
        }
        else if (GetPerk3() == Perks.Accuracy)
        {
            characteristics.maxAccuracy = TOP / 3;
            characteristics.maxSpeed = TOP / 6;
            characteristics.maxStrength = TOP;
        }
        else if (Perk == Perks.Accuracy)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }
    
    /// <summary>
    /// GetPerk6 reports both Outstanding and SpeedAtOneShift as Outstanding, so either stored value
    /// stops at the first branch with caps 20/5 = 4, 20/4 = 5 and 1.
    /// </summary>
    public void DetermineMaxCharacteristics4()
    {
        int counter = 0;
        if (GetPerk6() == Perks.Outstanding)
        {
            characteristics.maxAccuracy = TOP / 5;
            characteristics.maxSpeed = TOP / 4;
            characteristics.maxStrength = 1;
        }
        else if (GetPerk4() == Perks.Outstanding)
        {
            characteristics.maxAccuracy = TOP / 1;
            characteristics.maxSpeed = TOP / 2;
            characteristics.maxStrength = TOP / 4;
        }
        else if (GetPerk2() == Perks.Retiree)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 1;
            characteristics.maxStrength = TOP / 5;
        }
        else if (Perk == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 7;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 6;
        }
        else if (GetPerk4() == Perks.Accuracy)
        {
            // counter stays 0, so the speed cap is TOP / 1 = 20.
            characteristics.maxAccuracy = TOP / 3;
            characteristics.maxSpeed = TOP / Math.Max(counter, 1);
            characteristics.maxStrength = TOP;
        }
        else if (GetPerk2() == Perks.Accuracy)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }
    
    /// <summary>
    /// The first branch gives caps 20/4 = 5, 20/7 = 2 and 0; in the second, TOP / Math.Max(counter,
    /// 1) gives strength 20.
    /// </summary>
    public void DetermineMaxCharacteristics5()
    {
        int counter = 0;
        if (GetPerk2() == Perks.SpeedAtOneShift)
        {
            characteristics.maxAccuracy = TOP / 4;
            characteristics.maxSpeed = TOP / 7;
            characteristics.maxStrength = 0;
        }
        else if (GetPerk7() == Perks.SpeedAtOneShift)
        {
            characteristics.maxAccuracy = TOP / 7;
            characteristics.maxSpeed = TOP / 7;
            characteristics.maxStrength = TOP / Math.Max(counter, 1);
        }
        else if (GetPerk3() == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP / 7;
            characteristics.maxStrength = TOP / 6;
        }
        else if (GetPerk3() == default(Perks))
        {
            characteristics.maxAccuracy = TOP / 2;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP / 5;
        }
        else if (GetPerk8() == Perks.Strength)
        {
            characteristics.maxAccuracy = TOP / 4;
            characteristics.maxSpeed = TOP / 5;
            characteristics.maxStrength = TOP;
        }
        else if (GetPerk3() == Perks.Retiree)
        {
            characteristics.maxAccuracy = TOP;
            characteristics.maxSpeed = TOP;
            characteristics.maxStrength = TOP;
        }
    }

    /// <summary>
    /// True while any stat is below its own cap, not below TOP; a stat above its cap counts as
    /// done, and with all caps and stats at 0 this is false. IsNotFinished and CanBeTrained compute
    /// the same thing.
    /// </summary>
    public bool CanTrain()
    {
        return characteristics.accuracy < characteristics.maxAccuracy || characteristics.speed < characteristics.maxSpeed ||
               characteristics.strength < characteristics.maxStrength;
    }
    
    public bool IsNotFinished()
    {
        return characteristics.accuracy < characteristics.maxAccuracy || characteristics.speed < characteristics.maxSpeed ||
               characteristics.strength < characteristics.maxStrength;
    }

    public bool CanBeTrained()
    {
        return characteristics.accuracy < characteristics.maxAccuracy || characteristics.speed < characteristics.maxSpeed ||
               characteristics.strength < characteristics.maxStrength;
    }

    /// <summary>
    /// The bonus grows with the product of the (stat + 1) terms, not with their sum. Example: wages
    /// 100 and stats 1, 1, 0 give divider 2*2*1 = 4, then 100*4*0.056 = 22.4, which Convert.ToInt32
    /// rounds to 22, so the result is 122.
    /// </summary>
    public int Wages()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 1) * (characteristics.speed + 1) * (characteristics.strength + 1);
        float time2Multiplier = 0.056f;
        return (Perk == Perks.Loyalty || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    /// <summary>
    /// The variants differ in which factors drop the +1, in the multiplier and in the perk test. A
    /// factor without +1 makes the divider 0 whenever that stat is 0, leaving base wages. Example:
    /// accuracy 0, speed 2, strength 3 and wages 10 give divider 1*2*3 = 6, then 10*6*667 = 40020,
    /// for a total of 40030.
    /// </summary>
    public int MechanicWages()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 1) * (characteristics.speed + 0) * (characteristics.strength + 0);
        float time2Multiplier = 667f;
        // Convert.ToInt32 throws OverflowException if the float product falls outside the int
        // range.
        return (GetPerk2() == Perks.Speed || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    public int MechanicWages3()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 0) * (characteristics.speed + 1) * (characteristics.strength + 1);
        float time2Multiplier = 604f;
        return (Perk == Perks.Strength || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    public int MechanicWages4()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 0) * (characteristics.speed + 1) * (characteristics.strength + 1);
        float time2Multiplier = 864f;
        return (GetPerk3() == Perks.Loyalty || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    public int MechanicWages5()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        // No factor has +1, so any zero stat zeroes the bonus; otherwise the plain stat product
        // times wages is scaled by 136.
        int divider = (characteristics.accuracy + 0) * (characteristics.speed + 0) * (characteristics.strength + 0);
        float time2Multiplier = 136f;
        return (GetPerk4() == Perks.Speed || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    public int MechanicWages2()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 0) * (characteristics.speed + 1) * (characteristics.strength + 1);
        float time2Multiplier = 1820f;
        return (GetPerk8() == Perks.Accuracy || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }

    public int MechanicWages6()
    {
        int sumCharacteristics = characteristics.accuracy + characteristics.speed + characteristics.strength;
        int divider = (characteristics.accuracy + 0) * (characteristics.speed + 1) * (characteristics.strength + 0);
        float time2Multiplier = 1551f;
        return (GetPerk7() == Perks.Speed || sumCharacteristics == 0) ? wages : wages + Convert.ToInt32((wages * divider) * time2Multiplier);
    }
    
    /// <summary>
    /// Tests exact equality with TOP and ignores the per-worker caps, so a stat above 20 also
    /// fails. IsCompletelyTrained, IsFullyTrained and Finished return the same result.
    /// </summary>
    public bool IsIdeal()
    {
        return characteristics.accuracy == TOP && characteristics.speed == TOP && characteristics.strength == TOP;
    }
    
    public bool IsCompletelyTrained()
    {
        return characteristics.accuracy == TOP && characteristics.speed == TOP && characteristics.strength == TOP;
    }

    public bool IsFullyTrained()
    {
        return characteristics.accuracy == TOP && characteristics.speed == TOP && characteristics.strength == TOP;
    }

    /// <summary>
    /// Exact, case-sensitive comparison of standName with a fixed literal; a null or differently
    /// cased name gives false. The other stand-name checks below work the same way with their own
    /// literals.
    /// </summary>
    public bool IsMaintenancePerson()
    {
        return workInformation.standName == "Konserwator";
    }

    public bool NotTrained()
    {
        return workInformation.standName == " ";
    }

    public bool AlmostTrained()
    {
        return workInformation.standName == "must have a block size of ";
    }

    /// <summary>
    /// True only when accuracy and speed have reached their caps and strength has not;
    /// OnlyStrengthLeft2 is identical.
    /// </summary>
    public bool OnlyStrengthLeft()
    {
        return characteristics.accuracy >= characteristics.maxAccuracy && characteristics.speed >= characteristics.maxSpeed && characteristics.strength < characteristics.maxStrength;
    }

    public bool OnlyStrengthLeft2()
    {
        return characteristics.accuracy >= characteristics.maxAccuracy && characteristics.speed >= characteristics.maxSpeed && characteristics.strength < characteristics.maxStrength;
    }

    public bool Finished()
    {
        return characteristics.accuracy == TOP && characteristics.speed == TOP && characteristics.strength == TOP;
    }

    /// <summary>
    /// Logical negation of Finished: true if any stat differs from TOP, including one above it.
    /// NotFinished2 to NotFinished5 are identical.
    /// </summary>
    public bool NotFinished()
    {
        return characteristics.accuracy != TOP || characteristics.speed != TOP || characteristics.strength != TOP;
    }
    
    public bool NotFinished2()
    {
        return characteristics.accuracy != TOP || characteristics.speed != TOP || characteristics.strength != TOP;
    }

    public bool NotFinished3()
    {
        return characteristics.accuracy != TOP || characteristics.speed != TOP || characteristics.strength != TOP;
    }
    
    public bool NotFinished4()
    {
        return characteristics.accuracy != TOP || characteristics.speed != TOP || characteristics.strength != TOP;
    }

    public bool NotFinished5()
    {
        return characteristics.accuracy != TOP || characteristics.speed != TOP || characteristics.strength != TOP;
    }
    
    /// <summary>
    /// Seconds taken off each automatic tap: a tenth of a second per point of speed.
    /// </summary>
    public float WorkSpeedBonus()
    {
        // Float division keeps the fraction: speed 7 gives 0.7 and speed 20 gives 2.
        return characteristics.speed / 10f;
    }

    public bool HasStartingWorkInformation()
    {
        return workInformation.standName == "digest";
    }
    
    public bool HasOtherMachineStandName()
    {
        return workInformation.standName == "partialBits";
    }
}
