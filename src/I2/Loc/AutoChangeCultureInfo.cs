/*
 * On Start, switches on culture-info changing in LocalizationManager.
 */
using UnityEngine;

namespace I2.Loc
{
	public class AutoChangeCultureInfo : MonoBehaviour
	{
		public AutoChangeCultureInfo()
		{
		}

		public void Start()
		{
			LocalizationManager.EnableChangingCultureInfo(true);
		}
	}
}
