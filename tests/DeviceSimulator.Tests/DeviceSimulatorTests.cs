/*
 * Drives the running DeviceSimulator window through the WindowFixture that xUnit shares across the
 * class, and checks the effects on its controls, on the files in the fixture's working folder and
 * on the output of the local service on port 5080 and its MQTT hub. Window, folder and service
 * state carry over between tests, so a device provisioned in one test stays enrolled for those
 * after it, and each provisioning test uses its own device id to keep its assertions apart. Pair
 * reads a device's entry from deviceIothubPair.json, and Enrolled asks the service which ids an
 * environment holds. Throughout, the Dev environment reaches the service as "1" and Test as "2".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DeviceProvisioningDesktopApp.Tests
{
    /// <summary>
    /// Since the tests share state through the class fixture, the order DeclarationOrderer gives
    /// them decides what each later test finds already provisioned.
    /// </summary>
    [TestCaseOrderer("DeviceProvisioningDesktopApp.Tests.DeclarationOrderer", "DeviceSimulator.Tests")]
    public class DeviceSimulatorTests : IClassFixture<WindowFixture>
    {
        private readonly WindowFixture window;

        public DeviceSimulatorTests(WindowFixture window)
        {
            this.window = window;
        }

        /// <summary>
        /// The file is read afresh on every call, and a device without an entry gives null, which
        /// the deprovision test waits for.
        /// </summary>
        private JToken Pair(string deviceId) => JObject.Parse(File.ReadAllText(Path.Combine(window.WorkingFolder, "deviceIothubPair.json")))[deviceId];

        /// <summary>
        /// This returns the raw JSON text, so callers only test whether an id occurs in it.
        /// </summary>
        private static string Enrolled(string environment) =>
            new WebClient().DownloadString("http://localhost:5080/api/Bootstrap/getEnrolledDevices?Environment=" + environment);

        [Fact]
        public void StartOpensThreeTabsListsTheDevicesAndRestoresTheLastChoice()
        {
            Assert.Equal(new[] { "Device Connect", "User-Link Device", "Device Provision" },
                window.Ui(() => window.Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(page => page.Text).ToArray()));
            // Take(2) keeps the first two entries and OrderBy sorts only those, so both devices
            // must lead the list, in either order.
            Assert.Equal(new[] { "dev :seeded", "dev :spare" }, window.Items("deviceListDropdown").Take(2).OrderBy(item => item));
            // These assertions expect the last saved choices to be restored at start: the device,
            // the topic, the message type and the frequency.
            Assert.Equal("dev :seeded", window.Ui(() => window.Get<ComboBox>("provDeviceListDropdown").SelectedItem));
            Assert.Equal("Update Metadata", window.Ui(() => window.Get<ComboBox>("mqttTopicDropdown").SelectedItem));
            Assert.Equal("Running", window.Ui(() => window.Get<ComboBox>("messageDropdown").SelectedItem));
            Assert.Equal("5", window.Text("frequencyTextBox"));
            // The message box holds JSON whose device_id is the selected entry without its
            // environment prefix, so "dev :seeded" gives "seeded".
            Assert.Equal("seeded", (string)JObject.Parse(window.Text("messageTextBox"))["device_id"]);
            // The service lists Tissue Processor before Stainer, so this order shows that both
            // dropdowns present the names sorted.
            Assert.Equal(new[] { "Stainer", "Tissue Processor" }, window.Items("deviceTypeDropdown"));
            Assert.Equal(new[] { "Stainer", "Tissue Processor" }, window.Items("deviceTypeLinkDropdown"));
        }

        [Fact]
        public void FirstStartBeforeAnyDeviceIsProvisionedKeepsTheWindowOpen()
        {
            // With an empty folder as the working directory, the program finds no
            // deviceIothubPair.json there.
            string folder = Directory.CreateDirectory(Path.Combine(window.WorkingFolder, "first-start")).FullName;
            var program = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceProvisioningDesktopApp.exe"))
            {
                UseShellExecute = false,
                WorkingDirectory = folder
            });
            // Staying up for the full 15 seconds counts as success, and the process is then killed
            // so it does not outlive the test.
            bool exited = program.WaitForExit(15000);
            if (!exited) program.Kill();
            Assert.False(exited, "The program ended on its first start.");
        }

        [Fact]
        public void ProvisionWritesTheCertificateAndListsTheDevice()
        {
            window.Provision("revos-uk-provision", "Test");

            Assert.Contains("Device is Provisioned Successfully!", window.Text("consoleTextBox3"));
            // The service prints the claims it decrypted from the program's token in their JSON
            // order, so this checks the encrypted token round trip together with each field the
            // program puts into the token.
            Assert.Contains("enrolled revos-uk-provision in environment 2: deviceId=revos-uk-provision, deviceType=revostissueprocessor, softwareVersion=1.2.3, firmwareVersion=2.0.1, timeZone=+01:00, serviceRegion=66, commercialRegion=33, hubRegion=1", window.StandInOutput);
            JToken pair = Pair("revos-uk-provision");
            Assert.Equal("2", (string)pair["Environment"]);
            Assert.Equal("localhost", (string)pair["AssignedHub"]);
            // The pair's SecureString must open the PFX, and the certificate's CN must equal the
            // device id, because the hub refuses a client id that differs from that CN.
            var certificate = new X509Certificate2(Path.Combine(window.WorkingFolder, "revos-uk-provision", "revos-uk-provision.pfx"), (string)pair["SecureString"]);
            Assert.Equal("revos-uk-provision", certificate.GetNameInfo(X509NameType.SimpleName, false));
            // List entries are the environment in lower case, then " :", then the id.
            Assert.Contains("test :revos-uk-provision", window.Items("deviceListDropdown"));
            // The label must contain the certificate's NotAfter as a two-digit day, an abbreviated
            // month and the year.
            Assert.Contains(certificate.NotAfter.ToString("dd MMM yyy"), window.Text("deviceCertificateExpiryLabel"));
        }

        /// <summary>
        /// Each row fills a valid form, spoils one field and expects that field's refusal; hub
        /// region 2 is well formed but refused by value, while the valid form gives 1, as the
        /// provisioning claims show.
        /// </summary>
        [Theory]
        [InlineData("deviceIdTextBox", "", "Device Id is Empty!")]
        [InlineData("softwareVersionTextbox", "one", "Software Version is invalid")]
        [InlineData("timeZoneTextbox", "5:30", "Time Zone is invalid")]
        [InlineData("serviceRegionTextbox", "6a", "Service Region is invalid")]
        [InlineData("hubRegionTextBox", "2", "Cannot provision device for this hub region")]
        [InlineData("deviceIdTextBox", "device_1", "Invalid Device ID")]
        public void ProvisionRefusesWrongInput(string field, string value, string refusal)
        {
            window.FillProvisionForm("revos-uk-refused", "Dev");
            window.Set(field, value);
            // Clearing the log first makes sure that any refusal found comes from this click.
            window.Set("consoleTextBox3", "");
            window.Click("provisionButton");

            Assert.Contains(refusal, window.Text("consoleTextBox3"));
            // The id must not appear in the service output, which shows that no enrolment took
            // place.
            Assert.DoesNotContain("revos-uk-refused", window.StandInOutput);
        }

        [Fact]
        public void ReprovisionDeletesAtTheServiceAndProvisionsAgain()
        {
            window.FillProvisionForm("revos-uk-unknown", "Dev");
            window.Click("reprovisionButton");
            Assert.Contains("Device is not provisioned on this environment", window.Text("consoleTextBox3"));

            window.Provision("revos-uk-reprovision", "Dev");
            // A new enrolment issues a certificate with a new random password, so a changed value
            // proves that the pair entry was replaced.
            string firstPassword = (string)Pair("revos-uk-reprovision")["SecureString"];
            window.ClickAndWaitForProvisionLog("reprovisionButton", "Device is Provisioned Successfully!");

            Assert.Contains("delete revos-uk-reprovision in environment 1", window.StandInOutput);
            // The first Provision and the reprovision each enrol once, which makes two lines in
            // all, and the delete in between keeps the second enrolment from being refused as a
            // duplicate.
            Assert.Equal(2, Regex.Matches(window.StandInOutput, "enrolled revos-uk-reprovision in environment 1").Count);
            Assert.NotEqual(firstPassword, (string)Pair("revos-uk-reprovision")["SecureString"]);
            Assert.True(File.Exists(Path.Combine(window.WorkingFolder, "revos-uk-reprovision", "revos-uk-reprovision.pfx")));
        }

        [Fact]
        public void DeprovisionDeletesAtTheServiceAndRemovesTheLocalCertificate()
        {
            // The seeded device counts as lacking its provisioning details, as the Send test also
            // shows, so deprovision is refused for it.
            window.Select("deviceListDropdown", "dev :seeded");
            window.Click("deprovisionButton");
            Assert.Contains("Please Reprovision the device before Deprovisioning", window.Text("consoleTextBox3"));

            window.Provision("revos-uk-deprovision", "Dev");
            Assert.Contains("revos-uk-deprovision", Enrolled("1"));
            window.Select("deviceListDropdown", "dev :revos-uk-deprovision");
            window.ClickAndWaitForProvisionLog("deprovisionButton", "Updated Provisioned Devices List.");
            // The file is polled rather than read once, so an entry that is removed after the log
            // line appears still passes.
            window.WaitFor(() => Pair("revos-uk-deprovision") == null, "the device to leave deviceIothubPair.json");

            Assert.False(Directory.Exists(Path.Combine(window.WorkingFolder, "revos-uk-deprovision")));
            Assert.DoesNotContain("dev :revos-uk-deprovision", window.Items("deviceListDropdown"));
            Assert.DoesNotContain("revos-uk-deprovision", Enrolled("1"));

            // While the service answers with an error, the device stays provisioned here.
            window.Provision("revos-uk-unavailable", "Dev");
            // StopStandIn frees port 5080 for this listener, which answers only one request, with
            // 503; any further request would get no answer.
            window.StopStandIn();
            try
            {
                using (var unavailable = new HttpListener())
                {
                    unavailable.Prefixes.Add("http://localhost:5080/");
                    unavailable.Start();
                    unavailable.BeginGetContext(result =>
                    {
                        HttpListenerResponse response = unavailable.EndGetContext(result).Response;
                        response.StatusCode = 503;
                        response.Close();
                    }, null);
                    window.Select("deviceListDropdown", "dev :revos-uk-unavailable");
                    // The using block disposes the listener before the finally block restarts the
                    // service, so the port is free again for the tests that follow.
                    window.ClickAndWaitForProvisionLog("deprovisionButton", "[ERROR]");
                }
            }
            finally
            {
                window.StartStandIn();
            }
            Assert.Contains("503", window.Text("consoleTextBox3"));
            Assert.True(File.Exists(Path.Combine(window.WorkingFolder, "revos-uk-unavailable", "revos-uk-unavailable.pfx")));
            Assert.NotNull(Pair("revos-uk-unavailable"));
        }

        [Fact]
        public void LinkUserGoesToTheDevicesEnvironmentAndLogsTheAnswer()
        {
            window.Provision("revos-uk-link", "Test");
            // The chosen entry's environment decides where the link goes, and the service only
            // says "linked" when the device is enrolled in that environment.
            window.Select("provDeviceComboBox2", "test :revos-uk-link");
            window.Set("userNameTextBox", "alice");
            window.Set("userPasswordTextBox", "secret");
            window.Select("deviceTypeLinkDropdown", "Tissue Processor");
            window.Click("linkUserDeviceButton");
            window.WaitFor(() => window.Text("consoleTextBox2").Contains("[C2D]"), "the link service's answer");

            // The type in brackets is the token's deviceType claim, so choosing Tissue Processor
            // must send its id revostissueprocessor.
            Assert.Contains("User alice linked to device revos-uk-link (revostissueprocessor).", window.Text("consoleTextBox2"));
        }

        [Fact]
        public void TopicListsItsMessageTypesAndTheMessageCarriesTheDeviceAndItsMetadata()
        {
            window.Select("provDeviceListDropdown", "dev :seeded");
            window.Select("mqttTopicDropdown", "Fault");
            // Choosing the Fault topic refills the message list with its two types.
            Assert.Equal(new[] { "Heater Fault", "Pump Fault" }, window.Items("messageDropdown"));
            window.Select("messageDropdown", "Pump Fault");

            JObject message = JObject.Parse(window.Text("messageTextBox"));
            Assert.Equal("seeded", (string)message["device_id"]);
            Assert.Equal("+05:30", (string)message["timezone"]);
            // The message carries the event code of the chosen type, so Pump Fault gives F202,
            // while Heater Fault gives F101 in the Send test.
            Assert.Equal("F202", (string)message["eventParameters"]["code"]);
            // The region values come from the device metadata, which the dialog test edits.
            Assert.Equal("66", (string)message["eventParameters"]["service_region"]);
            Assert.Equal("33", (string)message["eventParameters"]["commercial_region"]);
        }

        [Fact]
        public void SendDeliversNumberedMessagesToTheHubUntilStop()
        {
            window.Select("provDeviceListDropdown", "dev :seeded");
            window.Select("mqttTopicDropdown", "Fault");
            window.Click("sendStopButton");
            // The seeded device has no connection details, so Send is refused before any
            // connection is made.
            window.WaitFor(() => window.Text("consoleTextBox1").Contains("Device details missing. Please reprovision device"), "the refusal");

            window.Provision("revos-uk-telemetry", "Dev");
            window.Select("provDeviceListDropdown", "dev :revos-uk-telemetry");
            window.Select("messageDropdown", "Heater Fault");
            window.Set("frequencyTextBox", "1");
            window.Click("sendStopButton");
            // A frequency of 1 and a wait for two lines at the hub show that sending repeats, and
            // while it runs the button reads Stop.
            window.WaitFor(() => Regex.Matches(window.StandInOutput, "message from revos-uk-telemetry").Count >= 2, "two messages at the hub");
            Assert.Equal("Stop", window.Text("sendStopButton"));
            window.Click("sendStopButton");
            window.WaitFor(() => window.Text("consoleTextBox1").Contains("Device Disconnected!!"), "the device to disconnect");

            // Success here means the hub found the client id equal to the certificate's CN.
            Assert.Contains("[hub] revos-uk-telemetry connects: Success", window.StandInOutput);
            // The hub prints each payload with its line breaks turned into spaces, so splitting
            // the output on newlines gives one line per message.
            string[] messages = window.StandInOutput.Split('\n').Where(line => line.Contains("message from revos-uk-telemetry")).ToArray();
            // The hub unescapes the topic's properties and joins them with commas: first the
            // program's own ones, then the $.ct and $.ce pair that the client appends.
            Assert.Contains("properties tenant=ralrato, device_id=revos-uk-telemetry, device_type=revostissueprocessor, request_type=fault_event, $.ct=application/json, $.ce=utf-8", messages[0]);
            Assert.Contains("\"id\": 1,", messages[0]);
            // Message ids count up from 1 with each message sent.
            Assert.Contains("\"id\": 2,", messages[1]);
            Assert.Contains("\"code\": \"F101\"", messages[1]);
            Assert.Equal("Send", window.Text("sendStopButton"));
            Thread.Sleep(1500);
            // After Stop, a pause of 1.5 seconds with no new hub lines shows that sending really
            // ended.
            Assert.Equal(messages.Length, Regex.Matches(window.StandInOutput, "message from revos-uk-telemetry").Count);
            JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(window.WorkingFolder, "userSelectedData.json")));
            // Send stores the chosen topic, message type and frequency in userSelectedData.json.
            Assert.Equal(new[] { "Fault", "Heater Fault", "1" }, new[] { (string)saved["Topic"], (string)saved["MessageType"], (string)saved["Frequency"] });
        }

        [Fact]
        public void MetadataSavedInTheDialogGoesIntoTheNextMessage()
        {
            window.Click("button1", opensDialog: true);
            Form popup = null;
            // The dialog is found by polling Application.OpenForms for a SettingsPopup.
            window.WaitFor(() => (popup = window.Ui(() => Application.OpenForms.OfType<SettingsPopup>().FirstOrDefault())) != null, "the dialog");
            // The dialog names its text boxes after the metadata keys, so Controls.Find locates
            // each box by its key.
            Assert.Equal("+05:30", window.Ui(() => popup.Controls.Find("timezone", true)[0].Text));
            window.Ui(() =>
            {
                // Setting the texts and clicking Save makes SaveButton_Click copy them into the
                // metadata dictionary and close the dialog.
                popup.Controls.Find("timezone", true)[0].Text = "-03:00";
                popup.Controls.Find("serviceRegion", true)[0].Text = "77";
                ((Button)popup.Controls.Find("saveButton", true)[0]).PerformClick();
            });
            window.WaitFor(() => window.Ui(() => !popup.Visible), "the dialog to close");

            window.Select("mqttTopicDropdown", "Device Metadata");
            window.Select("messageDropdown", "Metadata");
            JObject message = JObject.Parse(window.Text("messageTextBox"));
            Assert.Equal("-03:00", (string)message["timezone"]);
            Assert.Equal("77", (string)message["service_region"]);
            // A field left unedited keeps its old value.
            Assert.Equal("33", (string)message["commercial_region"]);
        }

        [Fact]
        public void DeviceDropdownsFollowEachOtherAndClearLogsEmptiesEachTabsLog()
        {
            window.Select("provDeviceComboBox2", "dev :spare");
            // Choosing a device in either dropdown selects the same entry in the other.
            Assert.Equal("dev :spare", window.Ui(() => window.Get<ComboBox>("provDeviceListDropdown").SelectedItem));
            window.Select("provDeviceListDropdown", "dev :seeded");
            Assert.Equal("dev :seeded", window.Ui(() => window.Get<ComboBox>("provDeviceComboBox2").SelectedItem));

            // Each tab has its own clear button and log, and every pair is checked on its own.
            foreach (var (button, log) in new[] { ("ClearButton", "consoleTextBox1"), ("ClearButton2", "consoleTextBox2"), ("ClearButton3", "consoleTextBox3") })
            {
                window.Ui(() => window.Get<TextBox>(log).AppendText("a line" + Environment.NewLine));
                window.Click(button);
                Assert.Equal("", window.Text(log));
            }
        }
    }
}
