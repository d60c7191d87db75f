/*
 * Chooses the app locale from the device language and stores it as the last selected locale.
 */
using Moon.Framework.Utilities;

using System.Linq;
using Java.Util;

namespace WelveVo
{
	public static class LocalesSelector
	{
		public static string GetDefaultLocale()
		{
			// Only the text before the first hyphen is kept, so "pt-BR" becomes "pt".
			var currentLocale = Locale.Default.Language?.Split('-').FirstOrDefault();

			if (currentLocale == ApplicationConfig.PackageDefaultLocale)
			{
				return currentLocale;
			}

			if (ApplicationConfig.Locales.Contains(currentLocale))
			{
				return currentLocale;
			}

			// This is reached when the language is neither the package default nor in the
			// supported list.
			return ApplicationConfig.DefaultLocale;
		}

		public static void SelectDefaultLocale()
		{
			var locale = GetDefaultLocale();
			Settings.Default.LastSelectedLocale = locale;
		}
	}
}
