/*
 * Wraps the ServiceOS snapshot service to start an Instant Restore point and then follow its
 * outcome. CreateInstantRestorePoint starts a background snapshot and stores the returned code in
 * a static field. ProcessResult then maps that code to a log message and a pass/fail flag. A
 * caller that needs the finished result then calls CheckAndWaitTillLastSnapShotResultIsSuccess,
 * which polls GetLastSnapShotResult every ten seconds until the service reports success or
 * failure.
 */
using System;
using Torritix.ServiceOS;
using Torritix.Asimov.Logger;
using System.Threading;

namespace Torritix.Asimov.InstantRestore
{
    public class InstantRestoreInterface
    {
        /// <summary>
        /// Poll interval in milliseconds: 10000 ms gives the 10-second wait between status checks.
        /// </summary>
        private const int WAIT_DELAY = 10000;

        private IServiceOSSvc _ServiceOsSvc;

        /// <summary>
        /// This field is static, so every instance and thread shares it. Each creation call
        /// overwrites it, and ProcessResult reads it instead of taking a parameter.
        /// </summary>
        public static string InstantRestoreCreationResult = string.Empty;

        private static readonly ILog _Logger = LogManager.GetLogger(typeof(InstantRestoreInterface));

        public InstantRestoreInterface()
        {
            // Each instance creates its own service client; only the result field is shared.
            _ServiceOsSvc = new ServiceOSSvc();
        }

        /// <summary>
        /// Creates Instant Restore Point.
        /// </summary>
        public bool CreateInstantRestorePoint(string displayServiceName)
        {
            // Cleared first so that, if the service call throws, the field stays empty instead of
            // keeping the previous attempt's code.
            InstantRestoreCreationResult = string.Empty;

            try
            {
                InstantRestoreCreationResult = _ServiceOsSvc.CreateSnapshotInBackground(displayServiceName, true);
                // The returned flag comes from ProcessResult's mapping, so codes such as quota
                // exceeded or creation already in progress still return true.
                return ProcessResult();
            }
            catch (Exception ex)
            {
                // Any exception from the service call or from result processing is logged and
                // reported as false; nothing is rethrown.
                _Logger.Error (ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Gets the status of the last created Instant Restore Point.
        /// </summary>
        public void GetLastSnapShotResult(out string creationStatus)
        {
            // The service result is turned into text with ToString. The polling loop compares that
            // text with "SUCCESS" and "FAILED".
            creationStatus = _ServiceOsSvc.GetLastSnapshotCreationResult().ToString();
            _Logger.Info("Creation Status: " + creationStatus);
        }

        /// <summary>
        /// Checks the Instant Recovery Point status. Will wait till the instant recovery point creation fails or Success. Status will be checked every 10 sec.
        /// </summary>
        public bool CheckAndWaitTillLastSnapShotResultIsSuccess()
        {
            string currentStatus = string.Empty;
            // There is no timeout or retry limit. Any status other than SUCCESS or FAILED,
            // including an empty one, sleeps 10 s and polls again, so this call can block without
            // end.
            while (!currentStatus.Equals(InstantRestoreConstants.GET_LAST_SNAPSHOT_RESULT_SUCCESS))
            {
                GetLastSnapShotResult(out currentStatus);
                if (currentStatus.Equals(InstantRestoreConstants.GET_LAST_SNAPSHOT_RESULT_SUCCESS))
                {
                    _Logger.Info("InstantRestorePoint status : " + currentStatus);
                    return true;
                }
                else if (currentStatus.Equals(InstantRestoreConstants.GET_LAST_SNAPSHOT_RESULT_FAILURE))
                {
                    _Logger.Info("InstantRestorePoint status : " + currentStatus);
                    return false;
                }
                else
                {
                    _Logger.Info("InstantRestorePoint current status : " + currentStatus + ", will wait for 10 sec to recheck");
                    Thread.Sleep(WAIT_DELAY);
                }
            }
            return false;            
        }

        /// <summary>
        /// Process the result based on the result code received from the ServiceOs agent
        /// </summary>
        private bool ProcessResult()
        {
            bool returnResult;
            string message;

            // Matching is exact and case-sensitive. A null field matches no case and falls to
            // default, which logs an empty message.
            switch (InstantRestoreCreationResult)
            {
                case InstantRestoreConstants.WARNING_QUOTA_EXCEEDED:
                    {
                        message = InstantRestoreCreationResult +
                                  ": Success but quota was exceeded. It is recommended to increase the quota.";
                        returnResult = true;
                        break;
                    }
                case InstantRestoreConstants.ERROR_SNAPSHOT_CREATION_NOT_NEEDED:
                    {
                        message = InstantRestoreCreationResult +
                                  ": Creating a snapshot is not necessary because no changes detected since last creation.";
                        returnResult = true;
                        break;
                    }
                case InstantRestoreConstants.ERROR_SNAPSHOT_CREATION_DISABLED:
                    {
                        message = InstantRestoreCreationResult + ": Instant Restore service is disabled.";
                        returnResult = false;
                        break;
                    }
                case InstantRestoreConstants.ERROR_SNAPSHOT_CREATION_IN_PROGRESS:
                    {
                        message = InstantRestoreCreationResult +
                                  ": Another snapshot is being created at this time.";
                        returnResult = true;
                        break;
                    }
                case InstantRestoreConstants.ERROR_EVENT_DURING_SNAPSHOT_CREATION:
                    {
                        message = InstantRestoreCreationResult +
                                  ": An event happened while creating a snapshot, you should try again.";
                        returnResult = false;
                        break;
                    }
                case InstantRestoreConstants.ERROR_SNAPSHOT_CREATION_FAILED:
                    {
                        message = InstantRestoreCreationResult +
                                  ": Error creating a snapshot. The client could try one more time after a reboot.";
                        returnResult = false;
                        break;
                    }
                case InstantRestoreConstants.ERROR_FAILED:
                    {
                        message = InstantRestoreCreationResult + ": Fatal creating a snapshot.";
                        returnResult = false;
                        break;
                    }
                case InstantRestoreConstants.CREATE_SNAPSHOT_SUCCESS:
                    {
                        message = InstantRestoreCreationResult + " status received.";
                        returnResult = true;
                        break;
                    }
                // These five codes share one branch and all return true.
                case InstantRestoreConstants.ERROR_WINDOWS_UPDATE_RUNNING:
                case InstantRestoreConstants.ERROR_RECENT_BLUE_SCREEN:
                case InstantRestoreConstants.ERROR_CPU_USAGE_TOO_HIGH:
                case InstantRestoreConstants.ERROR_INSTALLATION_IN_PROGRESS:
                case InstantRestoreConstants.ERROR_RUNNING_ON_BATTERY:
                    {
                        message = InstantRestoreCreationResult + ": Windows Update is running.";
                        returnResult = true;
                        break;
                    }
                // Any code not listed returns false and logs only the code. This includes
                // "SUCCESS", the polling call's spelling, since creation success is "Success".
                default:
                    {
                        message = InstantRestoreCreationResult ?? "";
                        returnResult = false;
                        break;
                    }
            }

            // Every branch, including failures and default, logs at Info level, not as an error.
            _Logger.Info(message);
            return returnResult;
        }
    }
}
