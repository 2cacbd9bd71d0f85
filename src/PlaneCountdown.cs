/*
 * Slides a plane diagonally across the screen while a countdown label shows 3, 2, 1, then destroys
 * its own object. Start calls MovePlane before the coroutine, so the tween reads countStart as 3
 * before Countdown lowers it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
public class PlaneCountdown : MonoBehaviour 
{
    [SerializeField]
    private TextMeshProUGUI timeLeft;

    [SerializeField]
    private RectTransform rectTransform;

    private int countStart = 3;

    private readonly WaitForSeconds oneSec = new WaitForSeconds(1);

    private void Start()
    {
        MovePlane();

        StartCoroutine(Countdown());
    }

    private const float left = 446;
    private const float right = 694;

    private const float initialLeftY = -430;

    private const float rightY = 370;

    private void MovePlane()
    {
        // Mathf.Lerp clamps the aspect value to 0..1, so 0.5 gives x = 570.
        float x = Mathf.Lerp(left, right, CameraSettings.GetAspectRange());

        rectTransform.anchoredPosition = new Vector2(-x, initialLeftY);

        // Runs from the mirrored start point to (x, 370) over countStart seconds, at constant
        // speed.
        rectTransform.DOAnchorPos(new Vector2(x, rightY), countStart).SetEase(Ease.Linear);
    }

    private IEnumerator Countdown()
    {
        while (countStart > 0)
        {
            timeLeft.text = countStart.ToString();
            countStart--;

            yield return oneSec;
        }

        Destroy(gameObject);
    }
}
