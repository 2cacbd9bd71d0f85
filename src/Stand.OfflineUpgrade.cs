/*
 * Credits offline seconds to an upgrade that is running, at most once per Stand. The coroutine can
 * wait first, then adds the seconds only if upgrading is in progress and offlineTimeWasAdded is
 * still false. It sets that flag at the same time, so a second call adds nothing.
 */
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    private bool offlineTimeWasAdded;

    public IEnumerator TryToAddOfflineTimeForUpgrading(float delay, int seconds)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        if (this.upgradingInProgress && !this.offlineTimeWasAdded)
        {
            this.data.upgradingTimePassed += seconds;
            this.offlineTimeWasAdded = true;
        }
        yield break;
    }
}
