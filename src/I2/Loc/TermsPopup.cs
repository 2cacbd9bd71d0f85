namespace I2.Loc
{
	using UnityEngine;

	#if UNITY_EDITOR
	using UnityEditor;
	using UnityEditorInternal;
	#endif

	public class TermsPopup : PropertyAttribute
	{
        public string Filter { get; private set; }

        
		public TermsPopup (string Filter="")
		{
			this.Filter = Filter;
		}

	}
}
