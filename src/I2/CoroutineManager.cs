/*
 * Runs coroutines for callers without their own MonoBehaviour: Start goes through pInstance, which
 * creates one hidden host object on first use.
 */
using System.Collections;
using UnityEngine;
namespace I2
{
	public class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager _instance ;

		public static CoroutineManager pInstance
		{
			get
			{
				if (_instance == null)
				{
					GameObject gameObject = new GameObject("_Coroutiner");
					gameObject.hideFlags = HideFlags.HideAndDontSave;
					_instance = gameObject.AddComponent<CoroutineManager>();
				}
				return _instance;
			}
		}

		void Awake()
		{
            // Keeps the host, and its running coroutines, alive across scene loads.
            DontDestroyOnLoad( gameObject );
		}

		public static Coroutine Start( IEnumerator coroutine )
		{
			return pInstance.StartCoroutine (coroutine);
		}
	}
}
