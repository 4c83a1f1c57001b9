/*
 * Starts the built program under util-linux's script so that it runs in a pseudo-terminal. A
 * background thread appends all that it prints to a shared buffer, and Expect waits on that
 * buffer. The seen cursor lets each Expect search only text later than the one before. Keystrokes
 * go to script's standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace ConsoleOS.Tests
{
    /// <summary>
    /// Runs the built program in a pseudo-terminal through util-linux's script, types into it and
    /// waits for what it prints.
    /// </summary>
    sealed class Terminal : IDisposable
    {
        /// <summary>
        /// How long one Expect call waits for its text before throwing.
        /// </summary>
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(90);

        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// Index in output up to which earlier Expect calls have consumed; it only grows.
        /// </summary>
        int seen;

        public Terminal()
        {
            string program = Path.Combine(AppContext.BaseDirectory, "ConsoleOS.dll");
            var start = new ProcessStartInfo("script")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // -q quiets script's own messages, -f flushes output at once, -e passes on the child's
            // exit code and -c names the command. /dev/null discards the typescript.
            foreach (string argument in new[] { "-qfec", "dotnet '" + program + "'", "/dev/null" })
                start.ArgumentList.Add(argument);
            start.Environment["TERM"] = "xterm";
            process = Process.Start(start);
            // A background thread keeps a read still blocked at the end from holding the test
            // process open.
            new Thread(Read) { IsBackground = true }.Start();
        }

        void Read()
        {
            var chars = new char[4096];
            int count;
            // Read returns 0 once the stream ends, which ends the loop.
            while ((count = process.StandardOutput.Read(chars, 0, chars.Length)) > 0)
            {
                lock (output)
                {
                    output.Append(chars, 0, count);
                    // Wakes every Expect waiting on the lock so it searches again.
                    Monitor.PulseAll(output);
                }
            }
        }

        /// <summary>Waits for text after what earlier calls saw, and returns what came before it.</summary>
        public string Expect(string text)
        {
            var deadline = DateTime.UtcNow + Patience;
            lock (output)
            {
                while (true)
                {
                    string all = output.ToString();
                    // With output "UserID: " and seen 0, Expect("UserID:") finds index 0, returns
                    // "" and moves seen to 7.
                    int found = all.IndexOf(text, seen, StringComparison.Ordinal);
                    if (found >= 0)
                    {
                        string before = all.Substring(seen, found - seen);
                        seen = found + text.Length;
                        return before;
                    }
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException("Never saw '" + text + "' in:\n" + all.Substring(seen));
                    // Waiting releases the lock until new output arrives or the time left runs
                    // out. The loop then searches again or throws.
                    Monitor.Wait(output, left);
                }
            }
        }

        /// <summary>
        /// The carriage return acts as the Enter key in the pseudo-terminal.
        /// </summary>
        public void Type(string line) => Press(line + "\r");

        public void Press(string keys)
        {
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
        }

        /// <summary>Answers a prompt once it shows.</summary>
        public void Answer(string prompt, string line)
        {
            Expect(prompt);
            Type(line);
        }

        public void SignIn()
        {
            Answer("UserID:", "root");
            Answer("Password,", "toor");
            Expect("You are logged in as 'root'");
        }

        /// <summary>Runs a shell command at the $ prompt.</summary>
        public void Command(string line) => Answer(" $ ", line);

        public void Dispose()
        {
            // Killing the whole tree also stops the program running under script.
            process.Kill(true);
            process.WaitForExit();
            process.Dispose();
        }
    }
}
