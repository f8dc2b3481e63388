// Stand-in for the maker's braratroNet.Common library, which no registry serves: a logger that
// writes each message as one line to standard output.
using System;

namespace braratroNet.Common.Logging
{
    public static class BraratroBizLogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new ConsoleLog(type.FullName);
        }

        private sealed class ConsoleLog : ILog
        {
            private readonly string name;

            public ConsoleLog(string name)
            {
                this.name = name;
            }

            public void Debug(string message)
            {
                Write("DEBUG", message);
            }

            public void WarnFormat(string format, params object[] args)
            {
                Write("WARN", args.Length == 0 ? format : string.Format(format, args));
            }

            private void Write(string level, string message)
            {
                Console.WriteLine($"{level} {name} - {message.TrimEnd().Replace(Environment.NewLine, " | ")}");
            }
        }
    }
}
