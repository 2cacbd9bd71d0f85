/*
 * Runs a progress bar: SetValue maps a 0–100 value onto the fill image and a percent label, and
 * StartAnimation spawns a two-second smoke effect while both images show pressed sprites until a
 * coroutine restores them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StandAndStorehouseProgressbar : MonoBehaviour
{
    public Image fillImage;
    public Image buttonImage;
    public TextMeshProUGUI percentText;
    public Sprite fillSpriteNormal;
    public Sprite fillSpritePressed;
    public Sprite buttonSpriteNormal;
    public Sprite buttonSpritePressed;
    public GameObject animationsContainer;

    public void SetValue(float value)
    {
        // A value of 45 gives a fill of 0.45.
        fillImage.fillAmount = value / 100f;
        // Rounds and caps the label, so 103.6 reads "100%".
        percentText.text = Mathf.Min(100, Mathf.RoundToInt(value)) + "%";
    }
    public void StartAnimation()
    {
        GameObject gameObject = Instantiate((GameObject)Resources.Load("Animations/Smoke"), animationsContainer.transform);
        float time = 2f;
        float waitTime = 0.125f;
        fillImage.sprite = fillSpritePressed;
        buttonImage.sprite = buttonSpritePressed;
        // Restores the normal sprites after 0.125 seconds.
        StartCoroutine(ChangeSprites(waitTime));
        Destroy(gameObject, time);
    }
    public void NormalSprites()
    {
        fillImage.sprite = fillSpriteNormal;
        buttonImage.sprite = buttonSpriteNormal;
    }
    private IEnumerator ChangeSprites(float time)
    {
        yield return new WaitForSeconds(time);
        NormalSprites();
    }
}
