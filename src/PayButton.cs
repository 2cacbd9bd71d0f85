/*
 * Enables the attached button only while the player can afford its price, in money when the type
 * is 0 and in crystals otherwise, refreshing either by polling in a coroutine or on the matching
 * amount-changed event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PayButton : MonoBehaviour
{

    [HideInInspector]
    public ulong price;

    PayButtonType type;

    Button button;

    public IEnumerator UpdateSetInteractable(PayButtonType _type, float delay)
    {
        type = _type;
        button = GetComponent<Button>();
        // Unity reports a destroyed object as null, so the polling loop ends once this component
        // is destroyed.
        while (this != null)
        {
            SetInteractable();
            yield return new WaitForSeconds(delay);
        }
    }

    public void SetTypeAndPrice(PayButtonType _type, long _price)
    {
        // Removes the listener for the previous type's event before the type changes, so the old
        // subscription is not left behind.
        OnDestroy();
        type = _type;
        // A negative price throws an OverflowException here.
        price = System.Convert.ToUInt64(_price);
        button = GetComponent<Button>();
        SetInteractable();
        EventManager.AddListener(((int)this.type == 0) ? "moneyAmountChanged" : "crystalsAmountChanged", SetInteractable);
    }

    public void SetInteractable()
    {
        button.interactable = ((int)type == 0) ? Player.HasEnoughMoney(price) : Player.HasEnoughCrystals(System.Convert.ToInt64(price));
        QuickButtons quickButtons = transform.parent.GetComponent<QuickButtons>();
        if (quickButtons != null)
        {
            quickButtons.UpdateButtons(false);
        }
    }

    private void OnDestroy()
    {
        EventManager.RemoveListener(((int)type == 0) ? "moneyAmountChanged" : "crystalsAmountChanged", SetInteractable);
    }
}
