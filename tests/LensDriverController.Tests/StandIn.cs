using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace LensDriverController.Tests
{
    /// <summary>
    /// A stand-in device of its own name, started with stubs/lens-driver-device.sh; its log shows
    /// what reached it and its analog file sets its analog input
    /// </summary>
    sealed class StandIn : IDisposable
    {
        public readonly string Name;
        private readonly string _log = Path.GetTempFileName(), _analog = Path.GetTempFileName();
        private readonly string _pid;

        public StandIn(string name, string options = "")
        {
            Name = name;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            ProcessStartInfo start = new ProcessStartInfo("bash", $"stubs/lens-driver-device.sh --detach --name \"{name}\" --log {_log} --analog {_analog} {options}")
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true
            };
            using (Process script = Process.Start(start))
            {
                _pid = script.StandardOutput.ReadToEnd().Trim();
                script.WaitForExit();
            }
        }

        public string Analog { set { File.WriteAllText(_analog, value); } }

        /// <summary>
        /// Where the log ends now; Received reads what came after it
        /// </summary>
        public int Mark() => Log().Length;

        public string Received(int mark) => Log().Substring(mark);

        private string Log()
        {
            using (StreamReader reader = new StreamReader(new FileStream(_log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) return reader.ReadToEnd();
        }

        /// <summary>
        /// Waits for a log line after the mark that is the given text or starts with it and a space
        /// </summary>
        public void Expect(int mark, string line) => Ui.PumpUntil(() => Received(mark).Split('\n').Any(l => l == line || l.StartsWith(line + " ")), "device log line " + line);

        public void Dispose()
        {
            Process.Start("kill", _pid).WaitForExit();
        }
    }

    /// <summary>
    /// One thread for the windows and the driver, whose timer ticks while the tests pump it
    /// </summary>
    static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                foreach (Action action in Work.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Work.Add(() => { try { body(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void PumpUntil(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 10000) throw new TimeoutException("Waited in vain for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the body and closes each message box that it shows; gives how many it showed
        /// </summary>
        public static int Dismiss(Action body)
        {
            int shown = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (o, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList()) { box.Close(); shown++; } };
                timer.Start();
                body();
            }
            return shown;
        }

        /// <summary>
        /// A private member of a window: a field's value, or the call of a handler
        /// </summary>
        public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static void Call(object owner, string handler, EventArgs e = null) =>
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, e ?? EventArgs.Empty });
    }
}
