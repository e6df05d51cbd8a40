// Stand-in for the maker's logging library: only the members this project calls; every entry goes to the trace.
using System;
using System.Diagnostics;

namespace ObsaDex.Logging
{
    public static class Log
    {
        public static void Verbose(string message, string category = null, string source = null) => Write("Verbose", message, category, source, 0);

        public static void Info(string message, string category = null, string source = null, int line = 0) => Write("Info", message, category, source, line);

        public static void Warning(string message, string category, string source) => Write("Warning", message, category, source, 0);

        public static void Error(string message, string category, string source = null, int line = 0) => Write("Error", message, category, source, line);

        public static void Exception(Exception exception, string category = null, string source = null, int line = 0) => Write("Exception", exception.ToString(), category, source, line);

        private static void Write(string level, string message, string category, string source, int line)
        {
            Trace.WriteLine($"{level} [{category}] {source}:{line} {message}");
        }
    }
}
