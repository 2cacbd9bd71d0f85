using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PooledObject script for modifying the current image of the pooled object.
/// </summary>
[RequireComponent(typeof(Image))]
public class CurrencyAnimationImage : PooledObject
{
    //image of object
    private Image _currencyImage;
    public Image CurrencyImage
    {
        get
        {
            if (_currencyImage == null)
            {
                _currencyImage = GetComponent<Image>();
            }
            return _currencyImage;
        }
        private set => _currencyImage = value;
    }


    /// <summary>
    /// Assigns a new sprite to the image.
    /// </summary>
    /// <param name="sprite">new sprite to be assigned</param>
    public void SetSprite(Sprite sprite)
    {
        CurrencyImage.sprite = sprite;
    }

    public override void ResetObject()
    {
        base.ResetObject();
    }
}
