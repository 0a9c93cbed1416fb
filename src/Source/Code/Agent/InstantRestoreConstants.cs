/*
 * Defines the string codes that InstantRestoreInterface compares against the snapshot service's
 * output: the codes a creation attempt can return, the two final statuses used while polling, and
 * a set of exception type names.
 */
namespace Torritix.Asimov.InstantRestore
{
    public class InstantRestoreConstants
    {
        /// <summary>
        /// ProcessResult matches the codes from here through ERROR_FAILED exactly.
        /// ERROR_SNAPSHOT_CREATION_NOT_NEEDED and ERROR_SNAPSHOT_CREATION_IN_PROGRESS still count
        /// as success there, despite their ERROR_ prefix.
        /// </summary>
        public const string WARNING_QUOTA_EXCEEDED = "WARNING_QUOTA_EXCEEDED";
        public const string ERROR_SNAPSHOT_CREATION_NOT_NEEDED = "ERROR_SNAPSHOT_CREATION_NOT_NEEDED";
        public const string ERROR_SNAPSHOT_CREATION_DISABLED = "ERROR_SNAPSHOT_CREATION_DISABLED";
        public const string ERROR_SNAPSHOT_CREATION_IN_PROGRESS = "ERROR_SNAPSHOT_CREATION_IN_PROGRESS";
        public const string ERROR_WINDOWS_UPDATE_RUNNING = "ERROR_WINDOWS_UPDATE_RUNNING";
        public const string ERROR_RECENT_BLUE_SCREEN = "ERROR_RECENT_BLUE_SCREEN";
        public const string ERROR_CPU_USAGE_TOO_HIGH = "ERROR_CPU_USAGE_TOO_HIGH";
        public const string ERROR_INSTALLATION_IN_PROGRESS = "ERROR_INSTALLATION_IN_PROGRESS";
        public const string ERROR_RUNNING_ON_BATTERY = "ERROR_RUNNING_ON_BATTERY";
        public const string ERROR_EVENT_DURING_SNAPSHOT_CREATION = "ERROR_EVENT_DURING_SNAPSHOT_CREATION";
        public const string ERROR_SNAPSHOT_CREATION_FAILED = "ERROR_SNAPSHOT_CREATION_FAILED";
        public const string ERROR_FAILED = "ERROR_FAILED";
        /// <summary>
        /// CREATE_SNAPSHOT_SUCCESS is "Success" but GET_LAST_SNAPSHOT_RESULT_SUCCESS is "SUCCESS".
        /// Both comparisons are case-sensitive, so use each only with the call whose output it
        /// matches.
        /// </summary>
        public const string CREATE_SNAPSHOT_SUCCESS = "Success";
        public const string GET_LAST_SNAPSHOT_RESULT_SUCCESS = "SUCCESS";
        public const string GET_LAST_SNAPSHOT_RESULT_FAILURE = "FAILED";
        /// <summary>
        /// These hold names as plain strings, not exception types, so nothing can be thrown or
        /// caught through them.
        /// </summary>
        public const string EXCEPTION_TORRITIX_SUPPORT_PARTITION_IS_MISSING_EXCEPTION = "TorritixSupportPartitionIsMissingException";
        public const string EXCEPTION_INSTALL_SERVICE_NOT_AVAILABLE = "InstallServiceNotAvailable";
        public const string EXCEPTION_INSTANT_RESTORE_NOT_AVAILABLE_EXCEPTION = "InstantRestoreNotAvailableException";
        public const string EXCEPTION_NOT_SUPPORTED_SYSTEM_EXCEPTION = "NotSupportedSystemException";
        public const string EXCEPTION_NOT_SUPPORTED_METHOD_EXCEPTION = "NotSupportedMethodException";
        public const string EXCEPTION_SERVICE_OS_AGENT_NOT_RUNNING_EXCEPTION = "ServiceOSAgentNotRunningException";
    }
}
