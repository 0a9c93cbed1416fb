/*
 * Logging contract with an informational entry and an error entry that carries its exception.
 */
using System;

namespace Torritix.Asimov.Logger
{
    public interface ILog
    {
        void Info(string message);

        void Error(string message, Exception exception);
    }
}
