using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExplanationOfPerksPanel : Singleton<ExplanationOfPerksPanel>
{
 private void LocalizePerkDescriptions(GameObject panel)
 {
  StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.ExplanationOfPerks, panel.transform.Find("Mask").GetComponent<ScrollRect>(), false, false));
  foreach (Transform transform in panel.transform.Find("Mask/Content"))
  {
   TextMeshProUGUI component = transform.transform.Find("Information").GetComponent<TextMeshProUGUI>();
   string[] array = component.text.Split(new char[1] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
   string empty = string.Empty;
   string[] array2 = array;
   foreach (string text in array2)
   {
    int result = 0;
    bool flag = false;
    string[] array3 = text.Split(' ');
    foreach (string s in array3)
    {
     flag = int.TryParse(s, out result);
     if (flag)
     {
      break;
     }
    }
    string text2 = text.Replace(result.ToString(), "/1/");
    empty = empty + "- " + LocalizationManager.GetTextTranslation(text2).Replace("/1/", result.ToString()) + "\n";
   }
   for (int j = array.Length; j < 4; j++)
   {
    empty += "\n";
   }
   component.text = empty;
  }
 }

 public void ShowPanel()
 {
  Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.MediumToLarge, Panel.ExplanationOfPerks, false, default(Direction?), LocalizePerkDescriptions, null, null, null, null, false, false, false, true);
 }
}
