/*
 * Tests that MyLogger.NewInstance writes to Logs/<folder>/<name>.log, using the folder "default"
 * when none is given. It also tests that a second call with the same name adds no second target or
 * rule. Each test builds a fresh GUID-based name, so files and configuration entries from
 * different tests cannot mix.
 */
using System;
using System.IO;
using NLog;
using Xunit;

namespace Ext.Tests
{
    public class MyLoggerTests
    {
        // NLog resolves the relative Logs/ path against the application's base directory.
        private static string[] Lines(string folder, string name)
        {
            // Flushing first makes sure buffered lines are on disk before the file is read.
            LogManager.Flush();
            var path = Path.Combine(AppContext.BaseDirectory, "Logs", folder, name + ".log");
            // The share flags allow opening the file while NLog still has it open for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                // RemoveEmptyEntries drops the empty piece after the final newline, so the array
                // holds only real log lines.
                return reader.ReadToEnd().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private static string UniqueName()
        {
            return "test" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void WritesLinesAndExceptionsToItsFile()
        {
            var name = UniqueName();
            var logger = MyLogger.NewInstance(name, "tests");
            logger.Info("started");
            logger.Error(new InvalidOperationException("boom"), "failed");

            var lines = Lines("tests", name);
            // The line ends with the message and a trailing space, the spot where an exception
            // would follow, as in the Error line below.
            Assert.EndsWith("| started ", lines[0]);
            Assert.Contains("| failed System.InvalidOperationException: boom", lines[1]);
        }

        [Fact]
        public void UsesDefaultFolderWhenNoneGiven()
        {
            var name = UniqueName();
            MyLogger.NewInstance(name).Info("hello");

            Assert.Single(Lines("default", name));
        }

        [Fact]
        public void SecondCallWithSameNameWritesEachLineOnce()
        {
            var name = UniqueName();
            MyLogger.NewInstance(name, "tests");
            MyLogger.NewInstance(name, "tests").Info("once");

            // A duplicated target or rule would write "once" twice, so a single line shows the
            // second call reused the first registration.
            Assert.Single(Lines("tests", name));
            Assert.Single(LogManager.Configuration.AllTargets, t => t.Name == name);
            Assert.Single(LogManager.Configuration.LoggingRules, r => r.LoggerNamePattern == name);
        }
    }
}
