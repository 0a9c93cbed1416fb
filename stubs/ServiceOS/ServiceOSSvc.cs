// Stand-in for the client of the ServiceOS agent, the system service that takes the snapshots; the agent can't run here.
// Its answers are read from the environment at each call: SERVICEOS_CREATE_RESULT and SERVICEOS_LAST_RESULT.
// Where one is not set, the agent is taken as not running.
using System;

namespace Torritix.ServiceOS
{
    public enum SnapshotCreationResult
    {
        IN_PROGRESS,
        SUCCESS,
        FAILED
    }

    public interface IServiceOSSvc
    {
        string CreateSnapshotInBackground(string displayServiceName, bool force);

        SnapshotCreationResult GetLastSnapshotCreationResult();
    }

    public class ServiceOSSvc : IServiceOSSvc
    {
        private const string CREATE_RESULT_VARIABLE = "SERVICEOS_CREATE_RESULT";
        private const string LAST_RESULT_VARIABLE = "SERVICEOS_LAST_RESULT";

        /// <summary>
        /// Answers the result code of the snapshot creation that the agent was asked for.
        /// </summary>
        public string CreateSnapshotInBackground(string displayServiceName, bool force)
        {
            return ReadAnswer(CREATE_RESULT_VARIABLE);
        }

        /// <summary>
        /// Answers the status of the last snapshot creation.
        /// </summary>
        public SnapshotCreationResult GetLastSnapshotCreationResult()
        {
            return Enum.Parse<SnapshotCreationResult>(ReadAnswer(LAST_RESULT_VARIABLE));
        }

        private static string ReadAnswer(string variable)
        {
            string answer = Environment.GetEnvironmentVariable(variable);
            if (answer == null)
            {
                throw new InvalidOperationException("The ServiceOS agent is not running (" + variable + " is not set).");
            }
            return answer;
        }
    }
}
