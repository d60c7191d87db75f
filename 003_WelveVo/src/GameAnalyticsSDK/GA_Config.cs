/*
 * Holds GameAnalytics settings as one JSON string: resource currencies and item types, custom
 * dimension values, log and error-submission flags, build, game key and secret key.
 */
namespace GameAnalyticsSDK
{
    public static class GA_Config
    {
        /// <summary>
        /// GameKey, SecretKey and Build are two-element arrays whose first element is empty; the
        /// flags are stored as strings, not JSON booleans.
        /// </summary>
        public static string Json = "{\"CustomDimensions03\":[], \"ResourceItemTypes\":[\"potions\", \"weapons\", \"armors\", \"collection_items\", \"skills\", \"other\", \"IAP\", \"extras\", \"gameplay\", \"lives\"], \"CustomDimensions01\":[\"alex\", \"dobrynya\", \"muromec\"], \"InfoLog\":\"True\", \"VerboseLog\":\"False\", \"GameKey\":[\"\", \"YOUR_GAME_KEY\"], \"SubmitErrors\":\"True\", \"Build\":[\"\", \"127\"], \"ResourceCurrencies\":[\"gold\", \"bronze\"], \"CustomDimensions02\":[], \"Email\":\"developer@mail.example\", \"SecretKey\":[\"\", \"YOUR_SECRET_KEY\"]}";
    }
}
