/*
 * Spawns a pooled floating amount label at the mouse position, colored red for expenses and green
 * otherwise, unless a one-shot flag asks to skip the next call.
 */
using UnityEngine;

public class PaymentAnimation : Singleton<PaymentAnimation>
{
    [SerializeField]
    private PaymentAnimationPooledObject _paymentAnimationPrefab;

    private Color _red = Color.red;
    private Color _green = Color.green;
    private bool _doNotShowNext;

    public void Show(long amount, string assetTicker, bool isExpense, float yOffset = 0)
    {
        // The skip flag is consumed by exactly one Show call, so the call after that one displays
        // normally.
        if (_doNotShowNext)
        {
            _doNotShowNext = false;
            return;
        }

        var instance = _paymentAnimationPrefab.GetPooledInstance<PaymentAnimationPooledObject>(CanvasType.AboveUI);
        var mousePosition = PositionsConverter.GetMousePosition();
        mousePosition.y += yOffset;
        instance.transform.position = mousePosition;
        
        var color = isExpense ? _red : _green;
        var text = DisplayedAmount.GetDisplayedAmount(amount) + assetTicker;
        instance.SetText(text, color);
    }

    public void DoNotShowNextAnimation()
    {
        _doNotShowNext = true;
    }
}
