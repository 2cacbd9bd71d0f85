/*
 * Initializes the advertisements singleton when Unity starts this component.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class InitializeGleyAds : MonoBehaviour
{
    void Start()
    {
        // Unity calls Start once, before the first Update, if the component is enabled.
        Advertisements.Instance.Initialize();
    }
}
