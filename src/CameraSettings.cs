/*
 * Inspector-set references for a crystal-buying panel's free text and ad offer.
 */
using DG.Tweening;
using UnityEngine;

public class CameraSettings : Singleton<CameraSettings>
{
	public static float newMaxScreenAspect = 2.203704f;

	public static float maxScreenAspect = 1.7778f;

	public static float minScreenAspect = 1.3333f;

	private float zoomAmount = 0.5f;

	/// <summary>
	/// Per-frame drag, in screen pixels per axis, that must be exceeded before panning, so smaller
	/// jitter is ignored.
	/// </summary>
	private float zoomStopAmount = 2.5f;

    /// <summary>
    /// World units per pixel of drag; an arrow key moves the camera 5 × 0.01 = 0.05 units per
    /// frame.
    /// </summary>
    private float CameraSensivity = 0.01f;

    private float CameraBorder = 0.7f;

	private int maxZoomCount = 5;

	private int zoomTimes;

	private float defaultOrthographicSize;

	private float defaultCameraZ;

	private Vector3 lastTouchPosition;

	private float[] maxCameraPositionX;

	public static bool canScroll;

	public float screenAspect { get; private set; }

	public Vector3 mousePosition { get; private set; }

	private Camera gameCamera
	{
		get
		{
			return Camera.main;
		}
	}

	public bool IsScreenAspectLow()
	{
		return screenAspect <= 1.5f;
	}

	private void ScrollScreen()
	{
		// Pans only while zoomed in, which is detected by the size differing from the recorded
		// default.
		if (canScroll && gameCamera.orthographicSize != defaultOrthographicSize)
		{
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				float keyboardStep = 5f;
				if (Input.GetKey(KeyCode.UpArrow))
				{
					gameCamera.transform.localPosition += new Vector3(0f, keyboardStep * CameraSensivity, 0f);
				}
				else if (Input.GetKey(KeyCode.RightArrow))
				{
					gameCamera.transform.localPosition += new Vector3(keyboardStep * CameraSensivity, 0f, 0f);
				}
				else if (Input.GetKey(KeyCode.DownArrow))
				{
					gameCamera.transform.localPosition += new Vector3(0f, keyboardStep * CameraSensivity, 0f) * -1f;
				}
				else if (Input.GetKey(KeyCode.LeftArrow))
				{
					gameCamera.transform.localPosition += new Vector3(keyboardStep * CameraSensivity, 0f, 0f) * -1f;
				}
				StopCamera();
			}
			if (Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Moved)
				{
					// The camera moves opposite the finger on each axis, so content follows it: a
					// 10-pixel upward drag lowers the camera by 0.1.
					float verticalDistance = (new Vector3(0f, touch.position.y, 0f) - new Vector3(0f, lastTouchPosition.y, 0f)).magnitude;
					if (verticalDistance > zoomStopAmount)
					{
						float verticalDirection = Mathf.Sign(touch.position.y - lastTouchPosition.y);
						if (verticalDirection != 0f)
						{
							gameCamera.transform.localPosition += new Vector3(0f, verticalDistance * CameraSensivity, 0f) * ((verticalDirection > 0f) ? (-1f) : 1f);
						}
					}
					float horizontalDistance = (new Vector3(touch.position.x, 0f, 0f) - new Vector3(lastTouchPosition.x, 0f, 0f)).magnitude;
					if (horizontalDistance > zoomStopAmount)
					{
						float horizontalDirection = Mathf.Sign(touch.position.x - lastTouchPosition.x);
						if (horizontalDirection != 0f)
						{
							gameCamera.transform.localPosition += new Vector3(horizontalDistance * CameraSensivity, 0f, 0f) * ((horizontalDirection > 0f) ? (-1f) : 1f);
						}
					}
					StopCamera();
				}
				// Stored in every phase, so the first Moved frame measures from where the touch
				// began.
				lastTouchPosition = touch.position;
			}
		}
	}

	private void Update()
	{
		ScrollScreen();
		if (Input.touches.Length > 0)
		{
			mousePosition = Input.GetTouch(0).position;
		}
	}

	public void ZoomOut()
	{
		if (zoomTimes > 0)
		{
			gameCamera.orthographicSize += zoomAmount;
			zoomTimes--;
			// Back at zero the camera is recentred rather than clamped, because StopCamera needs
			// zoomTimes of at least one.
			if (zoomTimes == 0)
			{
				CenterCamera();
			}
			else
			{
				StopCamera();
			}
		}
	}

	public void ZoomIn()
	{
		if (zoomTimes < maxZoomCount)
		{
			gameCamera.orthographicSize -= zoomAmount;
			zoomTimes++;
			if (zoomTimes == 1)
			{
				StopCamera();
			}
		}
	}

	private void CenterCamera()
	{
		gameCamera.transform.localPosition = new Vector3(0f, 0f, defaultCameraZ);
	}

	private void StopCamera()
	{
		if (gameCamera.transform.localPosition.x <= 0f)
		{
			float minX = maxCameraPositionX[zoomTimes - 1] * -1f;
			if (gameCamera.transform.localPosition.x < minX)
			{
				ReturnCamera(minX, gameCamera.transform.localPosition.y);
			}
		}
		if (gameCamera.transform.localPosition.x > 0f)
		{
			float maxX = maxCameraPositionX[zoomTimes - 1];
			if (gameCamera.transform.localPosition.x > maxX)
			{
				ReturnCamera(maxX, gameCamera.transform.localPosition.y);
			}
		}
		if (gameCamera.transform.localPosition.y < 0f)
		{
			// The vertical limit grows with zoom: default size 5 zoomed twice to 4 gives ±(1 +
			// 0.7) = ±1.7.
			float minY = (defaultOrthographicSize - gameCamera.orthographicSize) * -1f - CameraBorder;
			if (gameCamera.transform.localPosition.y < minY)
			{
				ReturnCamera(gameCamera.transform.localPosition.x, minY);
			}
		}
		if (gameCamera.transform.localPosition.y > 0f)
		{
			float maxY = defaultOrthographicSize - gameCamera.orthographicSize + CameraBorder;
			if (gameCamera.transform.localPosition.y > maxY)
			{
				ReturnCamera(gameCamera.transform.localPosition.x, maxY);
			}
		}
	}

	private void ReturnCamera(float x, float y)
	{
		gameCamera.transform.localPosition = new Vector3(x, y, defaultCameraZ);
	}

	private void SetMaxPositionX()
	{
		float widestMaxX = 4.5f;
		float widestStepX = 0.9f;
		float narrowestMaxX = 5.6f;
		float narrowestStepX = 0.675f;
		// Narrowness 0 (16:9) gives limits of 0.9 to 4.5 in 0.9 steps, and 1 (4:3) gives 2.9 to
		// 5.6; index 0 is zoom level one.
		screenAspect = (float)Screen.width / (float)Screen.height;
		float aspectRange = maxScreenAspect - minScreenAspect;
		float aspectAboveMin = screenAspect - minScreenAspect;
		float narrowness = 1f - aspectAboveMin / aspectRange;
		float largestMaxX = widestMaxX + narrowness * (narrowestMaxX - widestMaxX);
		float stepX = widestStepX - narrowness * (widestStepX - narrowestStepX);
		maxCameraPositionX = new float[maxZoomCount];
		for (int i = 0; i < maxZoomCount; i++)
		{
			maxCameraPositionX[maxZoomCount - i - 1] = largestMaxX - stepX * i;
		}
	}

	private void TryToMoveCamera()
	{
		if (screenAspect > maxScreenAspect)
		{
			float maxShiftX = -2.01f;
			// Fraction of the way from 16:9 to the widest aspect; for example, 2.0 gives about
			// 0.52 and a shift of about -1.05.
			float extraAspectRatio = (screenAspect - maxScreenAspect) / (newMaxScreenAspect - maxScreenAspect);
			gameCamera.transform.parent.position += new Vector3(maxShiftX * extraAspectRatio, 0f, 0f);
		}
	}

	private void Start()
	{
		// Defaults are captured before any zoom, and SetMaxPositionX must run before
		// TryToMoveCamera because it sets screenAspect.
		defaultOrthographicSize = gameCamera.orthographicSize;
		defaultCameraZ = gameCamera.transform.localPosition.z;
		canScroll = true;
		SetMaxPositionX();
		TryToMoveCamera();
	}

	public static float GetAspectRange()
	{
		// Gives 0 at 4:3 and 1 at the widest aspect, and is unclamped outside that range.
		return ((float)Screen.width / (float)Screen.height - minScreenAspect) / (newMaxScreenAspect - minScreenAspect);
	}

	public static float GetAspectAbsoluteRange()
	{
		// Aspect relative to 16:9, so an exact 16:9 screen gives about 1.
		return (float)Screen.width / (float)Screen.height / maxScreenAspect;
	}
}
