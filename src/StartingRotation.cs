/*
 * Sets a random local Z rotation, from 0 to 360 degrees, when the object starts.
 */
using UnityEngine;

public class StartingRotation : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.localEulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f));
    }
}
