namespace FrameworkCommon
{
    /// <summary>The configured values of the library.</summary>
    public static class ConstValue
    {
        /// <summary>
        /// Gets or sets the lowest level that is written to the log. Default is <see cref="LogLevel.All"/>.
        /// </summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.All;
    }
}
