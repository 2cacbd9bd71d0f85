using UnityEngine;

public class ShowHideGameObject : Singleton<ShowHideGameObject>
{
   public void ShowGameObject(GameObject go)
   {
        // Removing the CanvasGroup that HideGameObject added undoes its zero alpha and disabled
        // input.
        Destroy(go.GetComponent<CanvasGroup>());
   }
   public void HideGameObject(GameObject go)
   {
        // The object stays active; only its visibility and input are switched off.
        CanvasGroup canvasGroup = go.AddComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
   }
}
