/*
 * Checks the logger by reading today's log file back. Each test tags its messages with a new GUID
 * and counts only lines holding that tag, so output already in the file does not disturb the
 * counts. The tests cover one line per message with a level tag, filtering by ConstValue.LogLevel,
 * and moving a full file aside to a ".1" file.
 */
using System;
using System.IO;
using System.Linq;
using FrameworkCommon;
using Xunit;

namespace FrameworkCommon.Tests
{
    // One class, since every test here shares today's log file and ConstValue.LogLevel.
    public class SystemLogCtrlTests
    {
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"Log/{DateTime.Today:yyyyMMdd}.log");

        /// <summary>
        /// An absent file yields no lines, so the count assertions fail instead of the read
        /// throwing.
        /// </summary>
        private static string[] LinesWith(string text) =>
            File.Exists(LogFile) ? File.ReadAllLines(LogFile).Where(l => l.Contains(text)).ToArray() : new string[0];

        [Fact]
        public void InfoWritesOneLinePerMessageWithItsLevel()
        {
            string id = Guid.NewGuid().ToString();
            SystemLogCtrl.Info("first " + id, "second " + id);

            string[] lines = LinesWith(id);
            Assert.Equal(2, lines.Length);
            // The level name is padded inside the brackets, so Info appears as "[Info ]".
            Assert.All(lines, l => Assert.Contains("[Info ]", l));
            Assert.EndsWith("first " + id, lines[0]);
            Assert.EndsWith("second " + id, lines[1]);
        }

        [Fact]
        public void MessagesBelowTheConfiguredLevelAreNotWritten()
        {
            string id = Guid.NewGuid().ToString();
            // The test expects Info to be dropped and Error kept at this level. The finally block
            // restores All so later tests still log every level.
            ConstValue.LogLevel = LogLevel.Warn;
            try
            {
                SystemLogCtrl.Info("info " + id);
                SystemLogCtrl.Error("error " + id);
            }
            finally
            {
                ConstValue.LogLevel = LogLevel.All;
            }

            string[] lines = LinesWith(id);
            Assert.Single(lines);
            Assert.Contains("[Error]", lines[0]);
        }

        [Fact]
        public void AFullLogFileIsMovedAsideByTheNextMessage()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            string rotated = LogFile + ".1";
            // Removes a rotated file left by an earlier run, so the size check below sees only
            // this run's file.
            File.Delete(rotated);
            // SetLength grows the file to 52,428,800 bytes without writing data, and the test
            // expects that size to count as full.
            using (var stream = new FileStream(LogFile, FileMode.Create))
                stream.SetLength(50 * 1024 * 1024);
            try
            {
                string id = Guid.NewGuid().ToString();
                SystemLogCtrl.Info(id);

                // The moved file keeps its full size, and the new message lands alone in a fresh
                // file.
                Assert.Equal(50 * 1024 * 1024, new FileInfo(rotated).Length);
                Assert.Single(LinesWith(id));
            }
            finally
            {
                File.Delete(rotated);
            }
        }
    }
}
