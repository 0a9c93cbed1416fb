/*
 * Asks for a restore point for the service named by the first argument and prints the outcome;
 * only after a creation does it show the last snapshot status and wait for the final outcome.
 */
using System;

namespace Torritix.Asimov.InstantRestore.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            InstantRestoreInterface instantRestore = new InstantRestoreInterface();
            // args[0] is read unchecked, so a run with no arguments throws
            // IndexOutOfRangeException.
            bool created = instantRestore.CreateInstantRestorePoint(args[0]);
            Console.WriteLine("Created: " + created + ", result: " + InstantRestoreInterface.InstantRestoreCreationResult);

            if (created)
            {
                instantRestore.GetLastSnapShotResult(out string status);
                Console.WriteLine("Last snapshot status: " + status);
                Console.WriteLine("Finished with success: " + instantRestore.CheckAndWaitTillLastSnapShotResultIsSuccess());
            }
        }
    }
}
