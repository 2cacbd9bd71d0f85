/*
 * Holds a DateTime and a flag, which default to DateTime.MinValue and false until assigned.
 */
using System;
using UnityEngine;

public class MerchantData {

    public DateTime nextDateTimeOfAppearance;

    public bool dateWasSelected;

}
