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


    public void Color(List<Text> LT)
    {
        foreach (var t in LT)
        {
            t.color = SharedData.ORANGE;
            t.GetComponent<Shadow>().enabled = true;
        }
    }
    public void ResizeAndColor(List<Text> LT, List<TextMeshProUGUI> LTMP)
    {
        float value = 7.5f;

        foreach (var t in LT)
        {
            t.color = SharedData.ORANGE;
            t.GetComponent<RectTransform>().sizeDelta += new Vector2(0, value);
            t.GetComponent<Shadow>().enabled = true;
            t.font = exoBoldFont;
        }

        foreach (var tmp in LTMP)
        {
            tmp.color = SharedData.ORANGE;
            tmp.GetComponent<RectTransform>().sizeDelta += new Vector2(0, value);
            tmp.font = exoBoldFontAsset;
        }
    }



    private void Start()
    {
        exoBoldFont = (Font)Resources.Load("Fonts/Exo-Bold-Italic");
        exoBoldFontAsset = (TMP_FontAsset)Resources.Load("Fonts/Exo-Bold-Italic SDF");
        exoRegularFontAsset = (TMP_FontAsset)Resources.Load("Fonts/Exo-Regular-Italic SDF");
    }



    public IEnumerator DisableAutoSize(TextMeshProUGUI TMP)
    {
        yield return null;

        TMP.enableAutoSizing = false;

        float t = TMP.fontSize;
        TMP.fontSize = (int)System.Math.Truncate(t) - 2;

        TMP.enableWordWrapping = false;
        TMP.alignment = TextAlignmentOptions.MidlineLeft;
    }
}
