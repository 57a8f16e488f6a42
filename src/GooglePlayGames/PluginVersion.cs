namespace GooglePlayGames
{
    /// <summary>
    /// Various data about this version of the plugin.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// A key that identifies this plugin version, for monitoring purposes.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// A key that identifies this plugin version, for monitoring purposes.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// A version int that identifies the plugin version, for monitoring purposes.
        /// </summary>
        public const int VersionInt = 2325;

        /// <summary>
        /// A version string that has the plugin number, for monitoring purposes.
        /// </summary>
        public const string VersionString = "0.9.15";

        /// <summary>The plugin version. (same as VersionKeyU5 for now)</summary>
        public const string VersionKey = VersionKeyU5;

        /// <summary>The minimum gmscore version that is supported SIGN_IN</summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
