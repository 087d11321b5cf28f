/*
 * Runs in one of two roles chosen by its arguments. With a --pipe= argument it acts as a
 * subprocess that sends one line over the pipe and exits. Otherwise it downloads SOURCE to TARGET,
 * runs the echo command, and starts a "worker" subprocess whose line it waits for. The exit code
 * is 2 on wrong usage, and 0 only when the download succeeds and the worker answers in time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Lorvalor.Client.Common.Interfaces;
using Lorvalor.Client.Common.Shared.ExternalCommands;
using Lorvalor.Client.Common.Shared.Networking;
using Lorvalor.Client.Common.Shared.Subprocesses;
using Lorvalor.Client.Common.Shared.Subprocesses.Ipc;

namespace Example
{
    /// <summary>
    /// Plays the library's caller: Example.exe SOURCE TARGET downloads SOURCE (a URL or a file path) to TARGET,
    /// runs the echo command, then starts itself as a subprocess and prints the line it sends over the pipe.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The pipe argument is checked before the argument count, so a subprocess run never
            // reaches the usage check.
            var pipe = args.FirstOrDefault(arg => arg.StartsWith("--pipe="));
            if (pipe != null)
            {
                // Both prefixes are seven characters long, so Substring(7) keeps only the value:
                // --pipe=abc gives abc.
                return RunSubprocess(args.First(arg => arg.StartsWith("--type=")).Substring(7), pipe.Substring(7));
            }
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono Example.exe SOURCE TARGET");
                return 2;
            }
            var logger = new ConsoleLogger();

            // The returned object reports progress through State, and its Task holds the boolean
            // result that is used again for the exit code.
            var download = new FileDownloader(new CookieContainer(), logger).Download(ToUri(args[0]), ToUri(args[1]), null);
            // The percentage is printed with no decimals, so 42.7 shows as 43; a null PercentDone
            // shows as "?".
            download.State.Subscribe(state => Console.WriteLine(state is DownloadFinishedState
                ? "Progress: finished"
                : $"Progress: {state.TotalDownloadedBytes} bytes, {state.PercentDone?.ToString("F0") ?? "?"}%"));
            // Result blocks until the download ends.
            Console.WriteLine("Downloaded: " + download.Task.Result);

            // Result blocks until the command completes; only its status is printed.
            Console.WriteLine("Echo: " + CommandManager.Execute("echo", "hello from the echo command", logger).Result.Status);

            var received = new ManualResetEventSlim();
            var worker = SubprocessLauncher.CreateNew("worker", false, logger);
            // The handler is attached before Start, so a message sent right after start is not
            // missed.
            worker.MessageReceived += (sender, e) =>
            {
                Console.WriteLine("Subprocess says: " + e.Message);
                received.Set();
            };
            // If Start returns false, the wait is skipped; otherwise the code waits at most ten
            // seconds for the handler to set the event.
            var answered = worker.Start() && received.Wait(TimeSpan.FromSeconds(10));
            // Stop runs whether or not an answer came.
            worker.Stop();
            return download.Task.Result && answered ? 0 : 1;
        }

        private static Uri ToUri(string urlOrPath)
        {
            // Text containing "://" is taken as a URL; anything else is a path made absolute
            // against the current directory.
            return urlOrPath.Contains("://") ? new Uri(urlOrPath) : new Uri(Path.GetFullPath(urlOrPath));
        }

        private static int RunSubprocess(string type, string pipeName)
        {
            var client = new SubprocessPipeClient(pipeName, null);
            // the client connects on its own thread, and a line sent before that is dropped
            Thread.Sleep(1000);
            client.SendMessage("hello from the " + type + " subprocess");
            // Dispose runs only after the message has been handed to the client.
            client.Dispose();
            return 0;
        }

        /// <summary>
        /// Writes every level to standard output as "LEVEL message"; the sender is ignored and an
        /// exception contributes only its Message.
        /// </summary>
        private class ConsoleLogger : INiceLogger
        {
            public void Debug(object sender, string message) => Write("DEBUG", message);

            public void Info(object sender, string message) => Write("INFO", message);

            public void Warning(object sender, string message) => Write("WARNING", message);

            public void Warning(object sender, Exception exception, string message) => Write("WARNING", message + " " + exception.Message);

            public void Error(object sender, string message) => Write("ERROR", message);

            public void Error(object sender, Exception exception) => Write("ERROR", exception.Message);

            private static void Write(string level, string message) => Console.WriteLine(level + " " + message);
        }
    }
}
