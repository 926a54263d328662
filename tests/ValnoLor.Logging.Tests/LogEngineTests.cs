// Part tests of 012: the log levels the program's callers pass and where LogEngine hands them to NLog.
using System;
using System.Linq;
using NLog.Config;
using NLog.Targets;
using NUnit.Framework;
using ValnoLor.Logging;

namespace ValnoLor.Logging.Tests
{
    [TestFixture, NonParallelizable]
    public class LogEngineTests
    {
        MemoryTarget client, box;

        [SetUp]
        public void Configure()
        {
            // As the program: everything of the Client logger; an autosurf box (BookmakerControl.LogToBox) takes its logger from Debug up.
            var config = new LoggingConfiguration();
            client = new MemoryTarget { Name = "client", Layout = "${level}|${message}|${exception:format=Message}" };
            box = new MemoryTarget { Name = "box", Layout = "${level}|${message}|${event-properties:item=NewLine}" };
            config.AddRule(NLog.LogLevel.Trace, NLog.LogLevel.Fatal, client, LogEngine.DefaultLogger);
            config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, box, "AutoSurf2");
            NLog.LogManager.Configuration = config;
        }

        [TearDown]
        public void Reset() { NLog.LogManager.Configuration = null; }

        static string Severity(LogLevel l)
        {
            // The thresholds 003's Log.Print and 004's AutoSurfLog compare with.
            return l >= LogLevel.Fatal ? "Fatal" : l >= LogLevel.Error ? "Error" : l >= LogLevel.Warn ? "Warn" : l >= LogLevel.Info ? "Info" : l >= LogLevel.Debug ? "Debug" : "Trace";
        }

        // Every job logs: each spelling the code uses lands at its kin's NLog level, and the ">= LogLevel.X" tests of
        // Log.Print/AutoSurfLog put every level in the same severity as LogEngine does; Off/NOLOG write nothing.
        [Test]
        public void EachSpellingLogsAtItsSeverity()
        {
            var expected = new[] { "Trace: Trace Verbose", "Debug: Debug DEBUG", "Info: Info INFO Information Notice NOTICE Audit Success Medium",
                "Warn: Warn WARN Warning WARNING", "Error: Error ERROR Errors Critical PopupMessage", "Fatal: Fatal FATAL" };
            int listed = 2; // Off, NOLOG
            foreach (var group in expected)
            {
                string level = group.Split(':')[0];
                foreach (var name in group.Split(':')[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var l = (LogLevel)Enum.Parse(typeof(LogLevel), name);
                    listed++;
                    client.Logs.Clear();
                    LogEngine.Log("m " + name, l);
                    Assert.AreEqual(new[] { level + "|m " + name + "|" }, client.Logs.ToArray(), name);
                    Assert.AreEqual(level, Severity(l), name);
                }
            }
            Assert.AreEqual(listed, Enum.GetValues(typeof(LogLevel)).Length, "a new spelling needs its place here");
            client.Logs.Clear();
            LogEngine.Log("hidden", LogLevel.Off);
            LogEngine.LogOldstyle("AutoSurf2", "", "polled", LogLevel.NOLOG, false);
            CollectionAssert.IsEmpty(client.Logs.Concat(box.Logs));
        }

        // An autosurf step's messages reach only its own box (named logger), prefixed, with the NewLine flag; the
        // box shows Debug (a step's default status level) but not Trace; LogErrorException keeps the exception on the Client log.
        [Test]
        public void NamedLoggersGetTheirMessages()
        {
            LogEngine.LogOldstyle("AutoSurf2", "[2] ", "Login...", LogLevel.Debug, false);
            LogEngine.Log("AutoSurf2", "", "trace", LogLevel.Verbose, true);
            LogEngine.Log("AutoSurf2", "", "odds changed", NLog.LogLevel.Warn, true);
            CollectionAssert.AreEqual(new[] { "Debug|[2] Login...|false", "Warn|odds changed|true" }, box.Logs);
            CollectionAssert.IsEmpty(client.Logs);
            LogEngine.LogErrorException("Failed to get arb data", new InvalidOperationException("boom"));
            CollectionAssert.AreEqual(new[] { "Error|Failed to get arb data|boom" }, client.Logs);
        }
    }
}
