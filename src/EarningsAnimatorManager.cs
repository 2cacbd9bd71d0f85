/*
 * Credits tap income and plays flying currency icons for earnings. A coroutine spawns the number
 * of icons that the currency type's settings give for a reward, one per tick. Each icon comes from
 * the prefab's pool and tweens along a curved path to that type's destination, then returns itself
 * to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class EarningsAnimatorManager : Singleton<EarningsAnimatorManager>
{
    [SerializeField]
    private CurrencyAnimationImage _currencyAnimationImagePrefab;

    [SerializeField]
    private List<CurrencyAnimData> _currencyAnimDataList;

    /// <summary>
    /// Share of the price paid per tap: a price of 1234 gives 12.34, which Convert.ToInt64 rounds
    /// to 12.
    /// </summary>
    private float tapBonusMultiplier = 0.01f;
    private float animationDistance = 1.5f;
    /// <summary>
    /// One cached instance is reused by every icon loop, so each 0.1 s pause between spawns does
    /// not allocate a new yield object.
    /// </summary>
    private WaitForSeconds _waitForSeconds = new WaitForSeconds(0.1f);
    private float animationSpawnOffsetMagnitude = 75;

    public void AddTapBonusIncome(long valueForTap)
    {
        long reward = System.Convert.ToInt64(CarSeller.Instance.GetCarOrSubassemblyPrice(valueForTap) * tapBonusMultiplier);

        Player.AddMoney(reward, animationSpawnOffsetMagnitude);
        PlayCurrencyEarnAnimation(reward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.BelowUI);
    }

    public void PlayCurrencyEarnAnimation(long reward, Vector2 startPosition, CurrencyAnimType currencyAnimType, CanvasType canvasType)
    {
        StartCoroutine(AnimateCurrency(reward, startPosition, currencyAnimType, canvasType));
    }

    private IEnumerator AnimateCurrency(long reward, Vector2 startPosition, CurrencyAnimType currencyAnimType, CanvasType canvasType)
    {
        CurrencyAnimData currencyAnimData = GetCurrencyData(currencyAnimType);
        int iconCount = currencyAnimData.GetAnimationImagesCount(reward);

        for (int i = 0; i < iconCount; i++)
        {
            SpawnCurrencyIcon(startPosition, currencyAnimData, canvasType);

            yield return _waitForSeconds;
        }
    }

    private void SpawnCurrencyIcon(Vector2 startPosition, CurrencyAnimData currencyAnimData, CanvasType canvasType)
    {
        CurrencyAnimationImage anim = GetCurrencyAnimationImageFromPool(startPosition, currencyAnimData.sprite, canvasType);

        CurvedPathAnimation.Animate(anim.transform, currencyAnimData.animationDestination, animationDistance, anim.ReturnToPool, 0.2f, Ease.InOutCubic);
    }

    private CurrencyAnimationImage GetCurrencyAnimationImageFromPool(Vector2 startPosition, Sprite sprite, CanvasType canvasType)
    {
        var currencyAnimationIcon = _currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(canvasType);
        currencyAnimationIcon.transform.position = startPosition;
        currencyAnimationIcon.SetSprite(sprite);

        // Stops any tween left on a reused pooled icon without completing it, so the old path
        // cannot fight the new one or fire its completion callback.
        currencyAnimationIcon.transform.DOKill(false);

        return currencyAnimationIcon;
    }

    private CurrencyAnimData GetCurrencyData(CurrencyAnimType animType)
    {
        // Takes the first entry with a matching type, so any later duplicates are ignored.
        return _currencyAnimDataList.Where(p => p.typeOfAnimation == animType).FirstOrDefault();
    }
}
