/*
 * Moves the object in two straight legs, up from its spawn point to a random peak and then half a
 * unit higher, and destroys it when the second leg ends.
 */
using UnityEngine;

public class GnomeCurrencyAnimation : MonoBehaviour
{

    Vector3 startPosition;
    Vector3 peakPosition;
    Vector3 endPosition;

    float riseProgress;
    float driftProgress;

    void Update()
    {
        if (riseProgress < 1f)
        {
            // Dividing by leg length gives a steady 1.5 units per second, so a 2-unit rise lasts
            // about 1.33 seconds.
            riseProgress += Time.deltaTime / Vector3.Distance(peakPosition, startPosition) * 1.5f;
            gameObject.transform.position = Vector3.Lerp(startPosition, peakPosition, riseProgress);
        } else {
            driftProgress += Time.deltaTime / Vector3.Distance(peakPosition, endPosition) * 1.5f;
            gameObject.transform.position = Vector3.Lerp(peakPosition, endPosition, driftProgress);
            if (driftProgress > 1)
            {
                Destroy(gameObject);
            }
        }
    }

    void Start()
    {
        riseProgress = 0;
        driftProgress = 0;

        startPosition = gameObject.transform.position;

        // The peak lies 1.75 to 2.5 units above the start and up to one unit to either side, with
        // z set to 0.
        peakPosition = new Vector3(gameObject.transform.position.x + Random.Range(-1f, 1f), gameObject.transform.position.y + Random.Range(0.75f, 1.5f) + 1f, 0);

        endPosition = new Vector3(peakPosition.x, peakPosition.y + 0.5f, 0);
    }
}
