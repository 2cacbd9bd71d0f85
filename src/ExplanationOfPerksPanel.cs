/*
 * Shows the perk explanation panel and rewrites each perk's information text as localized,
 * bulleted lines, putting the numeric values back after translation.
 */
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
  foreach (Transform perk in panel.transform.Find("Mask/Content"))
  {
   TextMeshProUGUI information = perk.transform.Find("Information").GetComponent<TextMeshProUGUI>();
   // Empty entries are dropped, so blank lines produce no bullet.
   string[] lines = information.text.Split(new char[1] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
   string localizedText = string.Empty;
   foreach (string line in lines)
   {
    int number = 0;
    bool isNumber = false;
    foreach (string word in line.Split(' '))
    {
     isNumber = int.TryParse(word, out number);
     if (isNumber)
     {
      break;
     }
    }
    // The first integer word becomes a placeholder so the translation key holds no number; for
    // "Gain 5 gold" the key is "Gain /1/ gold", and 5 is put back after translation.
    string lineTemplate = line.Replace(number.ToString(), "/1/");
    localizedText = localizedText + "- " + LocalizationManager.GetTextTranslation(lineTemplate).Replace("/1/", number.ToString()) + "\n";
   }
   // Pads each entry to at least four lines; a perk with two lines gets two extra newlines.
   for (int j = lines.Length; j < 4; j++)
   {
    localizedText += "\n";
   }
   information.text = localizedText;
  }
 }

 public void ShowPanel()
 {
  // LocalizePerkDescriptions is passed as a delegate that takes the panel object.
  Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.MediumToLarge, Panel.ExplanationOfPerks, false, default(Direction?), LocalizePerkDescriptions, null, null, null, null, false, false, false, true);
 }
}
