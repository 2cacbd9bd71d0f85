using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]

public sealed class CameraFit : MonoBehaviour
{
	public float UnitsForWidth = 1f;

	private float width;
	private float height;
	private Vector3 bottomLeft;
	private Vector3 bottomCenter;
	private Vector3 bottomRight;
	private Vector3 middleLeft;
	private Vector3 middleCenter;
	private Vector3 middleRight;
	private Vector3 topLeft;
	private Vector3 topCenter;
	private Vector3 topRight;

	private void OnDrawGizmos()
	{
		if(GetComponent<Camera>().orthographic)
		{
			DrawGizmos();
		}
	}
	
	private void Awake()
	{
		try
		{
            if (GetComponent<Camera>() && GetComponent<Camera>().orthographic)
            {
                ComputeResolution();
            }
		}
		catch (System.Exception exception)
		{
			Debug.LogException (exception, this);
		}
	}

	private void Update()
	{
		#if UNITY_EDITOR
			Awake ();
		#endif
	}

	private void ComputeResolution()
	{
		GetComponent<Camera> ().orthographicSize = (1f/GetComponent<Camera> ().aspect) * UnitsForWidth / 2f;
		height = 2f * GetComponent<Camera> ().orthographicSize;
		width = height * GetComponent<Camera> ().aspect;
		float x = GetComponent<Camera>().transform.position.x;
		float y = GetComponent<Camera>().transform.position.y;
		float minX = x - width / 2f;
		float maxX = x + width / 2f;
		float minY = y - height / 2f;
		float maxY = y + height / 2f;

		bottomLeft = new Vector3 (minX, minY, 0f);
		bottomCenter = new Vector3 (x, minY, 0f);
		bottomRight = new Vector3 (maxX, minY, 0f);
		middleLeft = new Vector3 (minX, y, 0f);
		middleCenter = new Vector3 (x, y, 0f);
		middleRight = new Vector3 (maxX, y, 0f);
		topLeft = new Vector3 (minX, maxY, 0f);
		topCenter = new Vector3 (x, maxY, 0f);
		topRight = new Vector3 (maxX, maxY, 0f);
	}

	private static Vector2 GetGameView()
	{
		System.Type gameViewType = System.Type.GetType("UnityEditor.GameView,UnityEditor");
		System.Reflection.MethodInfo getSizeMethod = gameViewType.GetMethod("GetSizeOfMainGameView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		object size = getSizeMethod.Invoke(null, null);
		return (Vector2)size;
	}

    private void DrawGizmos()
	{
		Gizmos.DrawIcon(bottomLeft , "point.png", false);
		Gizmos.DrawIcon(bottomCenter , "point.png", false);
		Gizmos.DrawIcon(bottomRight , "point.png", false);
		Gizmos.DrawIcon(middleLeft , "point.png", false);
		Gizmos.DrawIcon(middleCenter , "point.png", false);
		Gizmos.DrawIcon(middleRight , "point.png", false);
		Gizmos.DrawIcon(topLeft , "point.png", false);
		Gizmos.DrawIcon(topCenter , "point.png", false);
		Gizmos.DrawIcon(topRight , "point.png", false);

		Gizmos.color = Color.green;
		Gizmos.DrawLine(bottomLeft,bottomRight);
		Gizmos.DrawLine(bottomRight,topRight);
		Gizmos.DrawLine(topRight,topLeft);
		Gizmos.DrawLine(topLeft,bottomLeft);
	}
}
