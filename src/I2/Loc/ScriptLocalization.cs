/*
 * Exposes a static Get that passes a term and its right-to-left and parameter options unchanged to
 * LocalizationManager.GetTranslation and returns the result.
 */
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true
							   , bool applyParameters = false, UnityEngine.GameObject localParametersRoot = null, string overrideLanguage = null)
		{
			return LocalizationManager.GetTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
		}
	}
}
