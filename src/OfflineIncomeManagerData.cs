/*
 * Plain data holder for uncollected income (unsigned) and an offline-seconds count, both starting
 * at zero.
 */
using UnityEngine;

public class OfflineIncomeManagerData {
    public ulong notCollectedIncome = 0;
    public int secondOfflineForNotCollectedIncome = 0;
}
