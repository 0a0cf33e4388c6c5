/*
 * Exposes the Google Play Games plugin version numbers as compile-time constants.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {

        public const int VersionInt = 2306;


        public const string VersionString = "0.9.02";


        public const long MinGmsCoreVersionCode = 4452000;
    }
}
