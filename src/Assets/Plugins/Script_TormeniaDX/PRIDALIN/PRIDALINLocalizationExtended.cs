using UnityEngine;

namespace PRIDALIN
{
	public static class PRIDALINLocalizationExtended
	{
		/// <summary>
		/// The text's translation for the device's language, from the lines "text=translation" of
		/// Resources/Localization/&lt;language&gt;; the text itself where there is none.
		/// </summary>
		public static string TranslateIfAvailable(this string text)
		{
			TextAsset table = Resources.Load<TextAsset>("Localization/" + Application.systemLanguage);
			if (table == null)
			{
				return text;
			}
			foreach (string line in table.text.Split('\n'))
			{
				int equals = line.IndexOf('=');
				if (equals > 0 && line.Substring(0, equals).Trim() == text)
				{
					return line.Substring(equals + 1).Trim();
				}
			}
			return text;
		}
	}
}
