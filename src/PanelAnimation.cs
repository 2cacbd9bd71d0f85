/*
 * Slides the source and target panels together from an offset back to the target's resting
 * position as a coroutine, left, right or, for any other or null direction, upward, then invokes
 * the optional callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Responsible for the main panel animations
/// </summary>

public class PanelAnimation : Singleton<PanelAnimation>
{
    public float distance = 1200f;
    public float speed = 2.3f;
    /// <summary>
    /// Slide duration in seconds, about 0.43 at speed 2.3, because the loop adds deltaTime times
    /// speed to i until it passes 1.
    /// </summary>
    public static float showAndHidePanelAnimationTime => 1f / Instance.speed;

	#region Panels

	public IEnumerator Animation(GameObject fromPanel, GameObject toPanel, Direction? direction, UnityAction onAnimationEnd = null)
	{
		RectTransform f = fromPanel.GetComponent<RectTransform>();
		RectTransform t = toPanel.GetComponent<RectTransform>();

		bool isInHorizontalUI = direction == Direction.Left || direction == Direction.Right;

        float dist = distance;
		// Vertical slides cover half the distance, so the default start is 600 below rather than
		// 1200 across.
		if (!isInHorizontalUI) dist = dist / 2f;

        if (isInHorizontalUI)
        {
            f.anchoredPosition = t.anchoredPosition = t.anchoredPosition = new Vector2((direction == Direction.Left ? -1 : 1) * dist, t.anchoredPosition.y);
        }
        else
        {
            f.anchoredPosition = t.anchoredPosition = t.anchoredPosition = new Vector2(t.anchoredPosition.x, -dist);
        }

        Vector2 pos1 = t.anchoredPosition;
		// The end point cancels the offset, so the slide ends at x 0 when horizontal and y 0 when
		// vertical, keeping the other coordinate.
		Vector2 pos2 = t.anchoredPosition + (isInHorizontalUI ? new Vector2((direction == Direction.Left ? 1 : -1) * dist, 0f) : new Vector2(0f, dist));

		float i = 0;

		while (i <= 1)
		{
			// A destroyed target compares equal to null in Unity, which stops the coroutine
			// without running the callback.
			if (WasPanelClosed(t)) yield break;

			t.anchoredPosition = f.anchoredPosition = Vector2.Lerp(pos1, pos2, i);
			yield return null;
			i += Time.deltaTime * speed;
		}

		// The last loop step rarely lands on i equal to 1, so both panels snap exactly onto the
		// end point.
		if (!WasPanelClosed(t)) f.anchoredPosition = t.anchoredPosition = pos2;

        onAnimationEnd?.Invoke();
    }

	private bool WasPanelClosed(RectTransform panel)
	{
		return panel == null;
	}
    #endregion
}
