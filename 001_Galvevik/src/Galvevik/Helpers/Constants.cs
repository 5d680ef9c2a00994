namespace Galvevik
{
    /// <summary>
    /// Keys, separators and codes of the window's settings and log files.
    /// </summary>
    internal static class Constants
    {
        internal const string TrafficSection = "Traffic";
        internal const string WindowHeightKey = "WindowHeight";
        internal const string WindowWidthKey = "WindowWidth";
        internal const string TrafficHeightKey = "TrafficHeight";
        internal const string TrafficWidthKey = "TrafficWidth";
        internal const string TrafficLeftKey = "TrafficLeft";
        internal const string TrafficTopKey = "TrafficTop";
        internal const string TrafficPositionXKey = "TrafficPositionX";
        internal const string TrafficPositionYKey = "TrafficPositionY";
        internal const string TrafficExpandKey = "TrafficExpand";
        internal const string IS_YES = "Yes";
        internal const string IS_NO = "No";

        /// <summary>
        /// Column separator of a log file line.
        /// </summary>
        internal const char LogSeparator = ';';

        /// <summary>
        /// The node a restart waits for and reports on.
        /// </summary>
        internal const int RestartCode = 0;
    }
}
