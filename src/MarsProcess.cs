/*
 * Declares a detection style enum, a protocol enum and a struct holding one process's ID, name,
 * path, protocol and version text.
 */
namespace FrameworkCommon
{
    public enum DetectStyle
    {
        OverVer,
        EqualVer

    }

    public enum MarsProtol
    {
        WinProtol,

        TCPProtol,

    }

    public struct ProcessStruct
    {
        public int ProcessID { get; set; }
        public string ProcessName { get; set; }
        public string ProcessPath { get; set; }
        /// <summary>
        /// Stored as free text rather than as a MarsProtol value.
        /// </summary>
        public string Protol { get; set; }
        public string Version { get; set; }
    }
}
