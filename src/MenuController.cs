/*
 * Calling LoginClick loads the scene named "Game", which replaces the scenes now loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public void LoginClick() {

        SceneManager.LoadScene("Game");
    
    }
}
