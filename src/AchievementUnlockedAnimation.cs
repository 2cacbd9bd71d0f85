/*
 * Plays a timed popup: the "Background" object slides up, then ten copies of the "Cup" object
 * appear at 0.1 s intervals, each pushed upward by a random force. After five seconds, or when
 * Background is clicked, the object destroys itself and clears the static isPlaying flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class AchievementUnlockedAnimation : MonoBehaviour
{
    public static bool isPlaying;
    /// <summary>
    /// Used as the number of cups spawned, not as a rate.
    /// </summary>
    private int framesPerSecond = 10;

    RectTransform okButtonRT;
    GameObject cup;
    void Start()
    {
        GameObject ok = this.transform.Find("Background").gameObject;
        okButtonRT = ok.GetComponent<RectTransform>();
        ok.GetComponent<Button>().onClick.AddListener(() => { StartCoroutine(Stop(0)); });

        cup = this.transform.Find("Cup").gameObject;

        okButtonRT.DOAnchorPosY(113, 0.75f).OnComplete(CupsShower);

        // Runs alongside any click-started Stop; the first one to finish destroys the object,
        // which also stops its other coroutines.
        StartCoroutine(Stop(5f));
    }

    void CupsShower()
    {
        StartCoroutine(CupsAnimation());
    }
    
    IEnumerator CupsAnimation()
    {
        for (int i = 0; i < framesPerSecond; i++)
        {
            yield return new WaitForSeconds(0.1f);
            InstantiateCup();
        }
    }

    void InstantiateCup()
    {
        GameObject newCup = Instantiate(cup, this.transform);
        float startX = 600;
        AddXPosition(newCup, UnityEngine.Random.Range(0, startX));
        // Index 0 draws the new cup behind the other children.
        newCup.transform.SetSiblingIndex(0);
        Rigidbody2D rb = newCup.GetComponent<Rigidbody2D>();
        float forceXFactor = 0.25f;
        float forceYFactor = 0.5f;
        float forceMultiply = 15000;
        // The push points mostly up, sideways by at most a quarter, and the off-centre point also
        // adds spin.
        rb.AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-forceXFactor, forceXFactor), 1) * forceMultiply, new Vector2(0, UnityEngine.Random.Range(-forceYFactor, forceYFactor)));
    }

    void AddXPosition(GameObject target, float value)
    {
        RectTransform cupRt = target.GetComponent<RectTransform>();
        // Equal offsets shift the rect right by value and keep the size of the anchor area.
        cupRt.offsetMin = new Vector2(value, 0);
        cupRt.offsetMax = new Vector2(value, 0);
    }
    
    IEnumerator Stop(float stopWaitS)
    {
        yield return new WaitForSeconds(stopWaitS);

        isPlaying = false;
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        isPlaying = false;
    }
}
