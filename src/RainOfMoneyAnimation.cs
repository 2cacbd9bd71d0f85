using System.Collections;
using UnityEngine;

/// <summary>
/// Money falls from the whole width of the top of the screen into the money counter.
/// </summary>
public class RainOfMoneyAnimation : Singleton<RainOfMoneyAnimation>
{
    [HideInInspector] public float secondsBetweenCoins = 0.1f;

    public void Play(float seconds)
    {
        StartCoroutine(Rain(seconds));
    }

    private IEnumerator Rain(float seconds)
    {
        for (float time = 0f; time < seconds; time += secondsBetweenCoins)
        {
            Vector2 startPosition = new Vector2(Random.Range(0f, Screen.width), Screen.height);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(1, startPosition, CurrencyAnimType.Money, CanvasType.AboveUI);
            yield return new WaitForSeconds(secondsBetweenCoins);
        }
    }
}
