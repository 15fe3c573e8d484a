/*
 * Routes log, warning, error and exception output to delegates the host assigns. Until a delegate
 * is set, the matching call does nothing. Assigning a field replaces any earlier handler, while +=
 * chains additional handlers.
 */
using System;

namespace ScenarioManagerLibrary
{
    public static class UnityDebugger
    {
        public static Action<object> DebuggerGateway_Log;
        public static Action<object> DebuggerGateway_Warning;
        public static Action<object> DebuggerGateway_Error;
        public static Action<Exception> DebuggerGateway_Exception;

        public static void Log(object message)
        {
            if (DebuggerGateway_Log != null) DebuggerGateway_Log(message);
        }

        public static void LogWarning(object message)
        {
            if (DebuggerGateway_Warning != null) DebuggerGateway_Warning(message);
        }

        public static void LogError(object message)
        {
            if (DebuggerGateway_Error != null) DebuggerGateway_Error(message);
        }

        public static void LogException(Exception exception)
        {
            if (DebuggerGateway_Exception != null) DebuggerGateway_Exception(exception);
        }
    }
}
