// Stand-in for TextMeshPro: text components as plain data.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Left = 513, Center = 514, MidlineLeft = 4097 }

    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public float fontSize = 36f;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public bool enableAutoSizing;
        public bool enableWordWrapping = true;
        public TMP_TextInfo textInfo => new TMP_TextInfo
        {
            linkInfo = Regex.Matches(text ?? "", "<link=\"?([^\">]*)\"?>").Select(m => new TMP_LinkInfo { id = m.Groups[1].Value }).ToArray()
        };
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
    }

    public struct TMP_LinkInfo
    {
        internal string id;
        public string GetLinkID() => id;
    }

    public static class TMP_TextUtilities
    {
        /// <summary>
        /// Ignores position and camera, so any link gives 0, unlike TextMeshPro, which returns the
        /// index of the link under the point, or -1.
        /// </summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) => text.textInfo.linkInfo.Length > 0 ? 0 : -1;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
