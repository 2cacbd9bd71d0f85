/*
 * Groups scene names, fade timings and shared colors as public constants and static fields.
 */
using UnityEngine;

public sealed class SharedData : MonoBehaviour
{
	public const string SCENENAME_GAME = "Game";
	public const string SCENENAME_REGISTER = "Register";
	public const float FADE_DURATION = 2.0f;
	public const float FADE_DELAY = 0.25f;

	/// <summary>
	/// Color cannot be const, so these are mutable statics that any code can reassign.
	/// </summary>
	public static Color NAVY_BLUE = new Color(0.274f, 0.301f, 0.364f);
	public static Color ORANGE = new Color(0.894f, 0.529f, 1 * 0.0f);
	public static Color GREEN = new Color(0.4f, 0.7f, 0.1f);
	public static Color FADE_COLOR = Color.black;
}
