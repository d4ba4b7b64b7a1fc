// This component will allow users to change the active language.
using UnityEngine;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour
	{
		public string _Language;
			
		public SetLanguage(){

			}
		#region Obsolete Functions
			void OnClick()
		{
			ApplyLanguage();
		}
		#endregion	
		
		//--[ New UI System ]------------------------
		public void ApplyLanguage()
		{
			// Assigns only when the language is known; otherwise the current language stays as it
			// was.
			if (LocalizationManager.HasLanguage(_Language, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
