/*
 * Creates or reuses a named NLog logger that writes to its own rolling file at
 * Logs/folderName/fileName.log. Under a static lock it builds a file target. It adds that target
 * to the global configuration only when no target with the same name exists. It then adds a rule
 * that sends every level from that logger name to the target, but only when no rule has the same
 * name pattern. Finally it reassigns the configuration and returns the logger. A file is archived
 * above 10,000,000 bytes, and at most three numbered archives are kept.
 */
using NLog;
using NLog.Targets;
using System.Text;

namespace Ext
{
    public static class MyLogger
    {
        public static Logger NewInstance(string fileName, string folderName = "default")
        {
            // The lock makes the read, change and reassignment of LogManager.Configuration one
            // step, so two callers cannot each miss the other's additions.
            lock (CreateLoggerLock)
            {
                var fileTarget = new FileTarget()
                {
                    Name = fileName,
                    MaxArchiveFiles = 3,
                    ArchiveNumbering = ArchiveNumberingMode.Sequence,
                    ArchiveAboveSize = 1000*10000,
                    ArchiveFileName = "Logs/" + folderName + "/" + fileName + ".{#######}.log",
                    FileName = "Logs/" + folderName + "/" + fileName + ".log",
                    Layout = "${date} | ${message} ${exception:format=ToString}",
                    Encoding = Encoding.UTF8
                };

                // When no configuration is loaded yet, an empty one is started.
                var oConfig = LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();

                bool targetAlreadyExists = false;
                // An exception while going through the targets is swallowed; the target then
                // counts as absent and is added.
                try
                {
                    foreach (var target in oConfig.AllTargets)
                    {
                        if (target.Name != fileTarget.Name)
                        {
                            continue;
                        }

                        targetAlreadyExists = true;
                        break;
                    }
                }
                catch(System.Exception)
                {

                }

                if (!targetAlreadyExists)
                    oConfig.AddTarget(fileName, fileTarget);

                // LoggerNamePattern replaces the "*" pattern, so only the logger named fileName
                // matches, and the Trace minimum lets every level through.
                var rule = new NLog.Config.LoggingRule("*", LogLevel.Trace, fileTarget)
                {
                    LoggerNamePattern = fileName
                };

                bool ruleAlreadyExists = false;
                foreach (var r in oConfig.LoggingRules)
                {
                    if (r.LoggerNamePattern != rule.LoggerNamePattern)
                    {
                        continue;
                    }

                    ruleAlreadyExists = true;
                    break;
                }

                // When a rule for this name already exists, the target built on this call is not
                // linked to it, and the earlier rule stays as it was.
                if (!ruleAlreadyExists)
                    oConfig.LoggingRules.Add(rule);

                // Reassigning Configuration applies the added target and rule to loggers obtained
                // from LogManager.
                LogManager.Configuration = oConfig;

                return LogManager.GetLogger(fileName);
            }
        }

        private static readonly object CreateLoggerLock = new object();
    }
}
