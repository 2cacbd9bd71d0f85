/*
 * Restyles Unity UI Text and TextMeshPro labels at runtime. Start loads italic Exo fonts from
 * Resources into the public fields, and ResizeAndColor applies them along with an orange color and
 * a taller rect. DisableAutoSize is a coroutine that waits one frame, then fixes the auto-sized
 * font at a slightly smaller size.
 */
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AppearanceOfText : Singleton<AppearanceOfText>
{
    [HideInInspector] public Font exoBoldFont;
    [HideInInspector] public TMP_FontAsset exoBoldFontAsset;
    [HideInInspector] public TMP_FontAsset exoRegularFontAsset;


    public void Color(List<Text> texts)
    {
        foreach (var text in texts)
        {
            text.color = SharedData.ORANGE;
            // Each Text needs a Shadow component; otherwise GetComponent yields null and this line
            // throws.
            text.GetComponent<Shadow>().enabled = true;
        }
    }
    public void ResizeAndColor(List<Text> texts, List<TextMeshProUGUI> textMeshPros)
    {
        // Each rect grows by this much in height, e.g. 30 becomes 37.5.
        float addedHeight = 7.5f;

        foreach (var text in texts)
        {
            text.color = SharedData.ORANGE;
            text.GetComponent<RectTransform>().sizeDelta += new Vector2(0, addedHeight);
            text.GetComponent<Shadow>().enabled = true;
            text.font = exoBoldFont;
        }

        foreach (var textMeshPro in textMeshPros)
        {
            textMeshPro.color = SharedData.ORANGE;
            textMeshPro.GetComponent<RectTransform>().sizeDelta += new Vector2(0, addedHeight);
            textMeshPro.font = exoBoldFontAsset;
        }
    }



    private void Start()
    {
        // Until this runs, the font fields stay null.
        exoBoldFont = (Font)Resources.Load("Fonts/Exo-Bold-Italic");
        exoBoldFontAsset = (TMP_FontAsset)Resources.Load("Fonts/Exo-Bold-Italic SDF");
        exoRegularFontAsset = (TMP_FontAsset)Resources.Load("Fonts/Exo-Regular-Italic SDF");
    }



    public IEnumerator DisableAutoSize(TextMeshProUGUI textMeshPro)
    {
        // Waits one frame so auto-sizing has computed a size before it is frozen.
        yield return null;

        textMeshPro.enableAutoSizing = false;

        float fontSize = textMeshPro.fontSize;
        // Truncates, then subtracts 2, e.g. 17.8 becomes 15.
        textMeshPro.fontSize = (int)System.Math.Truncate(fontSize) - 2;

        textMeshPro.enableWordWrapping = false;
        textMeshPro.alignment = TextAlignmentOptions.MidlineLeft;
    }
}
