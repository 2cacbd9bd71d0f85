/// <summary>
/// Pooled object for payment animations that finds the first TextMeshProUGUI in its children and
/// caches it, so SetText can change its string and color.
/// </summary>
public class PaymentAnimationPooledObject : PooledObject
{
   private TMPro.TextMeshProUGUI _text;
    public override void ResetObject()
    {
        base.ResetObject();
    }
    public TMPro.TextMeshProUGUI Text
    {
        get
        {
            // Unity's null check is also true once the cached text is destroyed, which runs the
            // search again.
            if (_text == null)
                _text = GetComponentInChildren<TMPro.TextMeshProUGUI>();
            return _text;
        }

        private set
        {
            _text = value;
        }
    }

    public void SetText(string text, UnityEngine.Color color)
    {
        Text.text = text;
        Text.color = color;
    }
}
