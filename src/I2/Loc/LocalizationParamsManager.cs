/*
 * Stores named string parameters and lets callers set or read them by name. Setting a value can
 * re-run localization on a Localize component on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		[SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();

		[System.Serializable]
		public struct ParamValue
		{
			public string Name;
			public string Value;
		}	

		public void OnLocalize()
		{
			Localize localize = base.GetComponent<Localize>();
			if (localize != null)
			{
				localize.OnLocalize(true);
			}
		}

		public void SetParameterValue(string paramName, string paramValue, bool localize = true)
		{
			bool found = false;
			for (int i = 0, count = _Params.Count; i < count; i++)
			{
				if (_Params[i].Name == paramName)
				{
					// ParamValue is a struct, so the list element is copied, changed and written
					// back; assigning _Params[i].Value directly would not compile.
					ParamValue param = _Params[i];
					param.Value = paramValue;
					_Params[i] = param;
					found = true;
					break;
				}
			}
			// The first value set under an unknown name is appended, so this method never adds a
			// duplicate name.
			if (!found)
			{
				_Params.Add(new ParamValue
				{
					Name = paramName,
					Value = paramValue
				});
			}

			if (localize)
				OnLocalize();
		}

		public string GetParameterValue(string paramName)
		{
			if (_Params != null)
			{
				for (int i = 0, count = _Params.Count; i < count; i++)
				{
					if (_Params[i].Name == paramName)
					{
						return _Params[i].Value;
					}
				}
			}

			// Null means no parameter matched or the list is null.
			return null;
		}
	}
}
