using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    private IEnumerator AddUpgradeTimeAfterDelay(float delay, int seconds)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        if (this.upgradingInProgress && !this.BB)
        {
            this.data.upgradingTimePassed += seconds;
            this.BB = true;
        }
        yield break;
    }
}
