using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace DeviceProvisioningDesktopApp.Tests
{
    // Starts the service stand-in and opens the real window on its own UI thread, in a working folder
    // as the program ships it, with two devices provisioned here before and a saved choice of message.
    public class WindowFixture : IDisposable
    {
        private Process standIn;
        private readonly List<string> standInOutput = new List<string>();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each fixture gets its own folder.
        /// </summary>
        public readonly string WorkingFolder = Path.Combine(Path.GetTempPath(), "device-simulator-" + Guid.NewGuid().ToString("N"));
        public Form Window { get; private set; }

        public WindowFixture()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            StartStandIn();

            Directory.CreateDirectory(Path.Combine(WorkingFolder, "Messages"));
            foreach (string file in Directory.GetFiles(Path.Combine(output, "Messages")))
                File.Copy(file, Path.Combine(WorkingFolder, "Messages", Path.GetFileName(file)));
            File.Copy(Path.Combine(output, "publicKey.pem"), Path.Combine(WorkingFolder, "publicKey.pem"));
            File.WriteAllText(Path.Combine(WorkingFolder, "deviceIothubPair.json"), "{}");
            foreach (string device in new[] { "seeded", "spare" })
            {
                Directory.CreateDirectory(Path.Combine(WorkingFolder, device));
                File.WriteAllText(Path.Combine(WorkingFolder, device, device + ".pfx"), "");
            }
            File.WriteAllText(Path.Combine(WorkingFolder, "lastProvisionDevice.json"), "{\"DeviceId\":\"seeded\"}");
            File.WriteAllText(Path.Combine(WorkingFolder, "userSelectedData.json"),
                "{\"Topic\":\"Update Metadata\",\"MessageType\":\"Running\",\"Frequency\":\"5\",\"Message\":\"{}\"}");
            // From here on, relative paths in this process resolve inside WorkingFolder, so the
            // files written above are the ones found by relative name.
            Environment.CurrentDirectory = WorkingFolder;

            var shown = new ManualResetEventSlim();
            var uiThread = new Thread(() =>
            {
                // The form is created on this thread, so it belongs to it and every later access
                // from tests goes through Invoke.
                Window = new DeviceSimulator();
                Window.Shown += (sender, e) => shown.Set();
                Application.Run(Window);
            });
            // Windows Forms needs a single-threaded apartment on the thread that runs the message
            // loop.
            uiThread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if the window is never
            // closed.
            uiThread.IsBackground = true;
            uiThread.Start();
            // Shown fires once the form is first displayed, so after the wait the message loop is
            // running and Invoke calls will be served.
            if (!shown.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("The window did not open.");
            // The constructor returns only once the device-type dropdown has items, since
            // FillProvisionForm selects from it.
            WaitFor(() => Ui(() => Get<ComboBox>("deviceTypeDropdown").Items.Count > 0), "the device types");
        }

        // Starts the service stand-in afresh, with no enrolments and a new CA; the output is this run's alone.
        public void StartStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            lock (standInOutput) standInOutput.Clear();
            standIn = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(root, "stubs/ServiceStandIn/bin/Debug/net10.0/ServiceStandIn.dll"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            standIn.OutputDataReceived += (sender, e) => { lock (standInOutput) standInOutput.Add(e.Data); };
            standIn.BeginOutputReadLine();
            // Output lines are appended under the same lock that StandInOutput takes; on timeout
            // the message carries what the process printed.
            WaitFor(() => StandInOutput.Contains("Service stand-in ready"), "the service stand-in");
        }

        public void StopStandIn()
        {
            standIn.Kill();
            standIn.WaitForExit();
        }

        public string StandInOutput
        {
            get { lock (standInOutput) return string.Join("\n", standInOutput); }
        }

        /// <summary>
        /// Invoke runs the delegate on the UI thread and blocks until it returns.
        /// </summary>
        public T Ui<T>(Func<T> function) => (T)Window.Invoke(function);

        public void Ui(Action action) => Window.Invoke(action);

        /// <summary>
        /// Find searches all nested controls, and a name with no match makes the [0] index throw.
        /// It is meant to run on the UI thread, as the helpers below call it through Ui.
        /// </summary>
        public T Get<T>(string name) where T : Control => (T)Window.Controls.Find(name, true)[0];

        public string Text(string name) => Ui(() => Get<Control>(name).Text);

        public void Set(string name, string text) => Ui(() => Get<Control>(name).Text = text);

        public void Select(string name, string item) => Ui(() => Get<ComboBox>(name).SelectedItem = item);

        public string[] Items(string name) => Ui(() => Get<ComboBox>(name).Items.Cast<object>().Select(item => item.ToString()).ToArray());

        // Clicks as a user does, on the button's own tab; a button that opens a dialog is clicked without waiting for it.
        public void Click(string name, bool opensDialog = false)
        {
            Action click = () =>
            {
                Control button = Get<Control>(name), tab = button;
                while (!(tab is TabPage)) tab = tab.Parent;
                Get<TabControl>("tabControl1").SelectedTab = (TabPage)tab;
                ((Button)button).PerformClick();
            };
            // BeginInvoke posts the click and returns, so a modal dialog opened by the handler
            // does not block the test thread as Invoke would.
            if (opensDialog) Window.BeginInvoke(click);
            else Ui(click);
        }

        public void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                // With the default 30 seconds and 100 ms sleeps, the condition is checked about
                // 300 times.
                if (stopwatch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("Waited for " + what + ".\n" + (Window == null ? "" : Text("consoleTextBox1") + Text("consoleTextBox2") + Text("consoleTextBox3")) + StandInOutput);
                Thread.Sleep(100);
            }
        }

        public void Provision(string deviceId, string environment)
        {
            FillProvisionForm(deviceId, environment);
            ClickAndWaitForProvisionLog("provisionButton", "Updated Provisioned Devices List.");
        }

        // Clicks a Device Provision button on an empty log and waits for the line that ends its work.
        public void ClickAndWaitForProvisionLog(string button, string line)
        {
            // Emptying the log first means Contains can match only a line written after this
            // click.
            Set("consoleTextBox3", "");
            Click(button);
            WaitFor(() => Text("consoleTextBox3").Contains(line), button + " to log \"" + line + "\"");
        }

        public void FillProvisionForm(string deviceId, string environment)
        {
            Set("deviceIdTextBox", deviceId);
            Select("deviceTypeDropdown", "Tissue Processor");
            Select("environmentListDropDown", environment);
            Set("softwareVersionTextbox", "1.2.3");
            Set("firmwareVersionTextbox", "2.0.1");
            Set("timeZoneTextbox", "+01:00");
            Set("serviceRegionTextbox", "66");
            Set("commercialRegionTextBox", "33");
            Set("hubRegionTextBox", "1");
        }

        public void Dispose()
        {
            // Closing the form on its own thread ends Application.Run, and with it the UI thread.
            Ui(() => Window.Close());
            StopStandIn();
            // The working folder is left first, since Windows will not delete a process's current
            // directory.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(WorkingFolder, true);
        }
    }

    // The tests share one window, as the program has one: they run in the order they are written.
    public class DeclarationOrderer : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            // Metadata tokens of a class's methods follow their declaration order, so sorting by
            // them runs the tests top to bottom.
            return testCases.OrderBy(testCase => ((IReflectionMethodInfo)testCase.TestMethod.Method).MethodInfo.MetadataToken);
        }
    }
}
