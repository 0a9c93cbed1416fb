/*
 * Tests InstantRestoreInterface by setting the process-wide variables SERVICEOS_CREATE_RESULT and
 * SERVICEOS_LAST_RESULT, which ServiceOSSvc reads at every call. Each test then calls the
 * interface and checks its return value, the static InstantRestoreCreationResult and the log text
 * captured from the console. Every test sets the variables it relies on before it acts, because
 * they outlive a single test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Torritix.Asimov.InstantRestore.Tests
{
    public class InstantRestoreInterfaceTests
    {
        private readonly StringWriter _Output = new StringWriter();

        public InstantRestoreInterfaceTests()
        {
            // xUnit builds a new instance for each test, so every test captures its log lines in a
            // fresh writer.
            Console.SetOut(_Output);
        }

        [Theory]
        [InlineData("Success", true, "Success status received.")]
        [InlineData("ERROR_SNAPSHOT_CREATION_DISABLED", false, "ERROR_SNAPSHOT_CREATION_DISABLED: Instant Restore service is disabled.")]
        [InlineData("ERROR_RUNNING_ON_BATTERY", true, "ERROR_RUNNING_ON_BATTERY: Windows Update is running.")]
        [InlineData("UNKNOWN_CODE", false, "UNKNOWN_CODE")]
        public void CreatingGivesTheResultOfTheAgentsAnswer(string answer, bool expected, string expectedLog)
        {
            // This answer becomes the return value of CreateSnapshotInBackground.
            Environment.SetEnvironmentVariable("SERVICEOS_CREATE_RESULT", answer);

            bool created = new InstantRestoreInterface().CreateInstantRestorePoint("My Service");

            Assert.Equal(expected, created);
            Assert.Equal(answer, InstantRestoreInterface.InstantRestoreCreationResult);
            // The expected text shows that a known code is logged with a description after it,
            // while an unknown code is logged on its own.
            Assert.Contains("INFO InstantRestoreInterface - " + expectedLog, _Output.ToString());
        }

        [Fact]
        public void CreatingWhileTheAgentIsNotRunningGivesFalse()
        {
            // With the variable cleared, ReadAnswer throws InvalidOperationException.
            Environment.SetEnvironmentVariable("SERVICEOS_CREATE_RESULT", null);

            bool created = new InstantRestoreInterface().CreateInstantRestorePoint("My Service");

            Assert.False(created);
            // Per this test, the interface logs the failure as an error and leaves the stored
            // result empty instead of letting the exception escape.
            Assert.Equal(string.Empty, InstantRestoreInterface.InstantRestoreCreationResult);
            Assert.Contains("ERROR InstantRestoreInterface - ", _Output.ToString());
            Assert.Contains("InvalidOperationException", _Output.ToString());
        }

        [Fact]
        public void LastStatusIsTheOneTheAgentReports()
        {
            Environment.SetEnvironmentVariable("SERVICEOS_LAST_RESULT", "IN_PROGRESS");

            new InstantRestoreInterface().GetLastSnapShotResult(out string status);

            Assert.Equal("IN_PROGRESS", status);
        }

        [Fact]
        public void WaitingEndsFalseWhenTheSnapshotFailed()
        {
            Environment.SetEnvironmentVariable("SERVICEOS_LAST_RESULT", "FAILED");

            Assert.False(new InstantRestoreInterface().CheckAndWaitTillLastSnapShotResultIsSuccess());
        }

        [Fact]
        public void WaitingRechecksUntilTheSnapshotSucceeds()
        {
            Environment.SetEnvironmentVariable("SERVICEOS_LAST_RESULT", "IN_PROGRESS");
            // The status moves from IN_PROGRESS to SUCCESS about two seconds into the wait, while
            // the interface is still polling.
            Task.Run(() =>
            {
                Thread.Sleep(2000);
                Environment.SetEnvironmentVariable("SERVICEOS_LAST_RESULT", "SUCCESS");
            });
            Stopwatch watch = Stopwatch.StartNew();

            bool succeeded = new InstantRestoreInterface().CheckAndWaitTillLastSnapShotResultIsSuccess();

            Assert.True(succeeded);
            // Although the change happens at about two seconds, the result must take between 10
            // and 20 seconds, so the interface must not see SUCCESS before the 10-second mark.
            Assert.InRange(watch.Elapsed.TotalSeconds, 10, 20);
        }
    }
}
