/*
 * Holds serialized settings for one currency animation and decides how many images to spawn for a
 * given amount.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CurrencyAnimData
{
    private const int MAX_CURRENCY_ANIMATION_AMOUNT = 1000000;

    public CurrencyAnimType typeOfAnimation;
    public Sprite sprite;
    public Transform animationDestination;
    public int currencyPerStep;
    public bool hasConstantCurrencyPerStepAmount;
    public int maxCurrencyImages;

    public int GetAnimationImagesCount(long currencyAmount)
    {
        if (hasConstantCurrencyPerStepAmount)
        {
            // Integer Random.Range excludes the upper bound, so this returns from currencyPerStep
            // up to maxCurrencyImages minus one.
            return Random.Range(currencyPerStep, maxCurrencyImages);
        }

        currencyAmount = System.Math.Min(currencyAmount, MAX_CURRENCY_ANIMATION_AMOUNT);

        int animationCount = 0;

        int progressivityAmount = currencyPerStep;
        // Each image covers double the previous step; with step 10 and amount 100, subtracting 10,
        // 20, 40 and 80 gives four images, capped at maxCurrencyImages.
        while (currencyAmount > 0)
        {
            currencyAmount -= progressivityAmount;
            progressivityAmount *= 2;
            animationCount++;

            if (animationCount == maxCurrencyImages)
            {
                return maxCurrencyImages;
            }
        }

        return animationCount;
    }
}
