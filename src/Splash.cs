using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/*
* Simple object to wait while splash is displaying
*/

public class Splash : MonoBehaviour {

    // Menu Scene index
    const int IndexMenu = 1;

    // Splash timer (Please keep at 3f)
    [SerializeField] float _splashTime = 3f;

    // Wait the splash timer before switching to the menu
    IEnumerator Start() {
        yield return new WaitForSeconds(_splashTime);
        SceneManager.LoadSceneAsync(IndexMenu);
    }
}
