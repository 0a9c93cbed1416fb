/*
 * Hands out loggers that print each entry straight to the console as one line, with local time,
 * level and the short name of the requesting type.
 */
using System;

namespace Torritix.Asimov.Logger
{
    public static class LogManager
    {
        /// <summary>
        /// Gets a logger that writes the entries of the given type to standard output.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            // Type.Name drops the namespace, so the entries read "INFO InstantRestoreInterface -
            // ...", which is what the tests match on.
            return new ConsoleLog(type.Name);
        }

        private class ConsoleLog : ILog
        {
            private readonly string _TypeName;

            public ConsoleLog(string typeName)
            {
                _TypeName = typeName;
            }

            public void Info(string message)
            {
                Write("INFO", message);
            }

            public void Error(string message, Exception exception)
            {
                // The exception is concatenated through ToString, so its full type name, such as
                // System.InvalidOperationException, and its message end up in the same entry.
                Write("ERROR", message + " " + exception);
            }

            private void Write(string level, string message)
            {
                Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + " " + level + " " + _TypeName + " - " + message);
            }
        }
    }
}
