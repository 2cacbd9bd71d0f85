/*
 * Stores a target and method name that Execute invokes by SendMessage, only when both are set and
 * LocalizationManager.IsPlaying is true.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
	[Serializable]
	public class EventCallback
	{
		public MonoBehaviour Target;
		public string MethodName = string.Empty;

		public void Execute( UnityEngine.Object parameter = null )
		{
			if (this.HasCallback() && LocalizationManager.IsPlaying())
				this.Target.gameObject.SendMessage(this.MethodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		public bool HasCallback()
		{
			return Target!=null && !string.IsNullOrEmpty(MethodName);
		}
	}
}
