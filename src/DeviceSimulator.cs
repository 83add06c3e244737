/*
 * Runs a desktop simulator for devices on Azure IoT Hub. It provisions and deprovisions devices by
 * posting an encrypted token to HTTP services, saves the returned PFX certificate to
 * "<id>\<id>.pfx" and keeps per-device data in deviceIothubPair.json. It then connects as one
 * device with the Azure IoT device client over MQTT and sends JSON templates from the Messages
 * folder on a Forms timer. The handlers share static state: lastProvisionedDeviceId, the devices
 * list, deviceIothubPair and the current topic and messageType. Choosing a topic fills the message
 * list, choosing a message fills the editable payload, and Send first connects and then starts the
 * timer; pressing it again disconnects.
 */
using Microsoft.Azure.Devices.Client;
using Microsoft.Azure.Devices.Shared;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using DeviceProvisioningDesktopApp.Model;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using Metadata = DeviceProvisioningDesktopApp.Model.Metadata;

namespace DeviceProvisioningDesktopApp
{
    public partial class DeviceSimulator : Form
    {
        /// <summary>
        /// Device ids treated as provisioned. GetDeviceList replaces this with the names of local
        /// .pfx files, and GetProvisionedDevicesList replaces it with the service's sorted list for
        /// one environment, so its meaning depends on which of the two ran last.
        /// </summary>
        private static List<string> devices = new List<string>();
        /// <summary>
        /// XML form of the RSA public key, holding only the public parameters. EncryptToken
        /// rebuilds it on every call from publicKey.pem and then passes it to RSA.Encrypt.
        /// </summary>
        private static string _publicKey;
        /// <summary>
        /// Each service address is read once from the appSettings section of the application
        /// config. A missing key leaves the field null, so the request that uses it fails and the
        /// catch around that call logs the failure.
        /// </summary>
        private static readonly string getDevicesURL = ConfigurationManager.AppSettings["getDevicesURL"];
        private static readonly string provisionDeviceURL = ConfigurationManager.AppSettings["provisionDeviceURL"];
        private static readonly string deleteDeviceURL = ConfigurationManager.AppSettings["deleteDeviceURL"];
        private static readonly string getDeviceTypeListURL = ConfigurationManager.AppSettings["getDeviceTypeListURL"];
        private static readonly string userDeviceLinkingURL = ConfigurationManager.AppSettings["userDeviceLinkingURL"];
        private static readonly string userDeviceLinkingTestURL = ConfigurationManager.AppSettings["userDeviceLinkingTestURL"];

        /// <summary>
        /// Read only by UpdateDeviceConnectTab to decide whether the sub-second checkbox is shown.
        /// Because it is a readonly false, that checkbox stays hidden, so the millisecond path in
        /// SendMessageButton_Click is only reachable if this value changes.
        /// </summary>
        private readonly bool okForRelease = false;

        /// <summary>
        /// The single connected device client. A null value means no device is connected.
        /// ConnectDeviceToIoTHubAsync treats a non-null client as a request to disconnect, which is
        /// how the Send/Stop button toggles.
        /// </summary>
        private static DeviceClient deviceClient = null;
        /// <summary>
        /// One HttpClient is shared by every request in this class. Headers added to
        /// DefaultRequestHeaders in LinkUserDeviceButton_Click stay on this instance and go out
        /// with later requests as well.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Per-device provisioning data, keyed by the bare lowercase device id without the "dev
        /// :"/"test :" prefix. It is reloaded from deviceIothubPair.json in many handlers, so the
        /// file is the lasting copy and this dictionary is a cache of it.
        /// </summary>
        private static Dictionary<string, DeviceIothubData> deviceIothubPair = new Dictionary<string, DeviceIothubData>();
        /// <summary>
        /// A Forms timer raises Tick on the UI thread, so SendMessage can read controls directly.
        /// SendMessageButton_Click replaces the instance on every connect so that earlier Tick
        /// handlers stop firing.
        /// </summary>
        private static System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Remembers the last message type chosen for each internal topic key, so switching back to
        /// a topic restores its message in PrepopulateMessageType.
        /// </summary>
        private static Dictionary<string, string> userMessageSelectedDict = new Dictionary<string, string>();
        /// <summary>
        /// topic holds an internal key that can differ from the dropdown text, for example
        /// "Activity" for "Activity Status". lastProvisionedDeviceId can briefly hold the prefixed
        /// dropdown form such as "dev :abc", which is why many methods split on ':' and take the
        /// part after it before using it.
        /// </summary>
        private static string topic, messageType, lastProvisionedDeviceId, deviceIdToDelete;
        /// <summary>
        /// Pairs of Id and Value from the device type service. The dropdowns show Value, and tokens
        /// carry the Id found by matching the selected Value.
        /// </summary>
        private static List<Metadata> deviceTypes = new List<Metadata>();
        /// <summary>
        /// Default metadata that is merged into message templates. The same dictionary instance is
        /// handed to SettingsPopup.
        /// </summary>
        private static Dictionary<string, string> deviceMetadataInfo = new Dictionary<string, string>();
        private static bool isValid;
        /// <summary>
        /// Sequence number written into a payload's "id" field. It is reset to 1 on each Send and
        /// goes up only after a message is actually sent.
        /// </summary>
        public static int index;

        /// <summary>
        /// Every file path used later is relative, including the JSON state files, the Messages
        /// folder and the per-device .pfx folders. They all resolve against the working directory,
        /// so logging it shows where the app will read and write.
        /// </summary>
        public DeviceSimulator()
        {
            InitializeComponent();
            AddLogsToDeviceConnectConsole("[INFO]: Root Directory -" + Environment.CurrentDirectory, 0);
        }

        /// <summary>
        /// The order matters. GetDeviceList fills devices before the dropdowns are built,
        /// UpdateDeviceMetadataPopup fills the defaults that UpdateDeviceConnectTab reads, and
        /// UpdateLastProvisionedDeviceId selects an entry only after UpdateDevicesListDropdown has
        /// created the entries. UpdateDeviceTypeDropdown is async void, so its HTTP call finishes
        /// after Load has returned.
        /// </summary>
        private void DeviceSimulator_Load(object sender, EventArgs e)
        {
            GetDeviceList();
            UpdateDeviceMetadataPopup();
            UpdateDeviceConnectTab();
            UpdateDevicesListDropdown();
            UpdateLastProvisionedDeviceId();
            UpdateDeviceTypeDropdown();

        }

        /// <summary>
        /// Dictionary.Add throws if a key already exists, so this may run only once; in this class
        /// only the Load handler calls it. The values are the defaults used until SettingsPopup is
        /// opened.
        /// </summary>
        private void UpdateDeviceMetadataPopup()
        {
            deviceMetadataInfo.Add("softwareVersion", "1.0.0");
            deviceMetadataInfo.Add("firmwareVersion", "1.0.0");
            deviceMetadataInfo.Add("serviceRegion", "66");
            deviceMetadataInfo.Add("commercialRegion", "33");
            deviceMetadataInfo.Add("timezone", "+05:30");
        }

        /// <summary>
        /// If called off the UI thread, it re-queues itself with BeginInvoke. Otherwise it fetches
        /// the device types, sorts them by Id and appends their Values to both the provisioning and
        /// the linking dropdowns. Items are added without clearing first, so each call adds another
        /// full set. A failure is logged to the Device Connect console and leaves both lists as
        /// they were.
        /// </summary>
        private async void UpdateDeviceTypeDropdown()
        {
            if (deviceTypeDropdown.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() =>
                {
                    UpdateDeviceTypeDropdown();
                }));
                return;
            }
            try
            {
                var result = await httpClient.GetAsync(getDeviceTypeListURL);
                var content = await result.Content.ReadAsStringAsync();
                deviceTypes = JsonConvert.DeserializeObject<List<Metadata>>(content).OrderBy(x => x.Id).ToList();
                foreach (Metadata deviceType in deviceTypes)
                {
                    deviceTypeDropdown.Items.Add(deviceType.Value);
                    deviceTypeLinkDropdown.Items.Add(deviceType.Value);
                }
            }
            catch (Exception exception)
            {
                AddLogsToDeviceConnectConsole("[ERROR]: {" + DateTime.Now.ToString() + "} : " + exception.Message, 1);
                return;
            }
        }

        /// <summary>
        /// One button acts as both Send and Stop. If no client exists, ConnectDeviceToIoTHubAsync
        /// connects and a fresh timer is started. If a client exists, that call disconnects and
        /// leaves deviceClient null, so the method then logs the null-client message and returns
        /// without a timer.
        /// </summary>
        private async void SendMessageButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (mqttTopicDropdown.SelectedItem == null)
                {
                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select a topic type", 1);
                    return;
                }
                index = 1;
                // This runs before connecting because StoreUserPreferences saves only while the
                // button still reads "Send". Once the connection succeeds the text changes to
                // "Stop".
                StoreUserPreferences();
                await ConnectDeviceToIoTHubAsync(lastProvisionedDeviceId);

                if (deviceClient == null)
                {
                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device Client is Null. Please Connect again!", 1);
                    return;
                }
                else
                {
                    // Disposing the old timer and creating a new one makes sure the previous
                    // SendMessage subscription stops. Otherwise each Send press would add another
                    // Tick handler and multiply the message rate.
                    timer.Dispose();
                    timer = new System.Windows.Forms.Timer();
                    string frequency = "";
                    if (!normalMessageCheckbox.Checked)
                    {
                        if (subSecondCheckBox1.Checked)
                        {
                            // The combo holds milliseconds and frequency holds seconds. For
                            // example, "500" becomes "0.5" here and then Interval = 500 below.
                            if (millisecComboBox.SelectedItem != null) frequency = (float.Parse(millisecComboBox.SelectedItem.ToString()) / 1000).ToString();
                            else
                            {
                                // This runs after the connection has already opened. It closes it
                                // again and restores the controls to the same state as the
                                // disconnect branch of ConnectDeviceToIoTHubAsync, so the UI does
                                // not stay in Stop mode without a timer.
                                AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Select a frequency from the dropdown. ", 1);
                                DisconnectDevice();
                                sendStopButton.Text = "Send";
                                provDeviceListDropdown.Enabled = true;
                                provDeviceComboBox2.Enabled = true;
                                updateTimeCheckBox.Enabled = true;
                                frequencyTextBox.Enabled = true;
                                mqttTopicDropdown.Enabled = true;
                                return;
                            }
                        }
                        else if (!subSecondCheckBox1.Checked)
                        {
                            // Main Telemetry always uses 30 seconds and locks the frequency box.
                            // Disconnecting re-enables the box.
                            if (mqttTopicDropdown.SelectedItem.ToString() == "Main Telemetry")
                            {
                                frequencyTextBox.Text = "30";
                                frequencyTextBox.Enabled = false;
                                frequency = "30";
                            }
                            else
                            {
                                frequency = frequencyTextBox.Text.ToString();
                            }
                        }
                    }
                    else frequency = "30.0";
                    // frequency is in seconds and Interval is in milliseconds. "30" gives 30000,
                    // "30.0" in normal-message mode gives 30000, and "0.2" gives 200. A Forms
                    // timer raises its first Tick only after one full interval, so the first
                    // message is sent one period after connecting. Non-numeric text makes
                    // float.Parse throw, and the catch below logs it.
                    if (frequency.Length != 0)
                    {
                        timer.Interval = (int)(float.Parse(frequency) * 1000);
                        timer.Tick += new EventHandler(SendMessage);
                        timer.Enabled = true;
                        timer.Start();
                    }
                    else AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Frequency is Null!", 1);
                }
            }
            catch (Exception exception)
            {
                AddLogsToDeviceConnectConsole("[ERROR]: {" + DateTime.Now.ToString() + "} : " + exception.Message, 1);
            }

        }
        /// <summary>
        /// Saves the current topic, message type, frequency and message to userSelectedData.json so
        /// UpdateDeviceConnectTab can restore them on the next start. It stores the topic's
        /// dropdown display text, not the internal topic key, because the restore assigns it
        /// straight to mqttTopicDropdown.SelectedItem. Nothing is written unless the frequency and
        /// message boxes are non-empty and a topic and a message type have been chosen.
        /// </summary>
        private void StoreUserPreferences()
        {

            if (sendStopButton.Text == "Send")
            {
                // Code to store user preferences
                index = 1;
                string frequency = frequencyTextBox.Text;
                string message = messageTextBox.Text;
                if ((frequency != "") && (message != "") && (topic != null && messageType != null))
                {
                    UserSelectedData topicMessagePair = new UserSelectedData
                    {
                        Topic = mqttTopicDropdown.SelectedItem.ToString(),
                        MessageType = messageType,
                        Frequency = frequency,
                        Message = message
                    };
                    File.WriteAllText("userSelectedData.json", JsonConvert.SerializeObject(topicMessagePair));
                }
            }
        }
        /// <summary>
        /// Reads the last provisioned id from lastProvisionDevice.json and reloads
        /// deviceIothubPair. It then selects the matching "dev :"/"test :" entry and rewrites
        /// device_id in the payload box if present. It is called after an await with
        /// ConfigureAwait(false), hence the BeginInvoke re-entry. A missing or unreadable file ends
        /// up in the catch and is logged as INFO.
        /// </summary>
        private void UpdateLastProvisionedDeviceId()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() =>
                {
                    UpdateLastProvisionedDeviceId();
                }));
                return;
            }
            try
            {
                var fileData = File.ReadAllText("lastProvisionDevice.json");
                Device device = JsonConvert.DeserializeObject<Device>(fileData);
                lastProvisionedDevice.Text = device.DeviceId;
                lastProvisionedDeviceId = device.DeviceId;
                string environmentFilter = "";
                var devicesEnv = File.ReadAllText("deviceIothubPair.json");
                deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(devicesEnv);
                environmentFilter = deviceIothubPair.ContainsKey(lastProvisionedDeviceId) && deviceIothubPair[lastProvisionedDeviceId].Environment != null ? deviceIothubPair[lastProvisionedDeviceId].Environment : "";
                // An environment of "1", or a device without a recorded environment, is shown as
                // dev; any other value is shown as test. For example, Environment "2" for id "abc"
                // selects "test :abc". This must match the labels built in
                // UpdateDevicesListDropdown or the assignment selects nothing.
                environmentFilter = (environmentFilter == "1" || environmentFilter == "") ? "dev :" : "test :";
                // When the entry exists, setting SelectedItem raises
                // provDeviceListDropdown_SelectedIndexChanged, which also syncs the link tab combo
                // and the payload's device_id.
                provDeviceListDropdown.SelectedItem = environmentFilter + lastProvisionedDeviceId;
                if (messageTextBox.Text != "")
                {
                    JObject message = JObject.Parse(messageTextBox.Text);
                    if (message.ContainsKey("device_id")) message["device_id"] = lastProvisionedDeviceId;
                    messageTextBox.Text = message.ToString();
                }

            }
            catch (Exception exception)
            {
                AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : " + exception.Message, 1);
            }

        }

        /// <summary>
        /// The timer's Tick handler sends one message. In normal mode it sends the "Idle" template
        /// from updatemetadata.json unchanged. Otherwise it takes the JSON in the payload box, sets
        /// "id" to the running index and, if the auto-timestamp box is checked, refreshes the
        /// timestamps. It then adds the application properties, sends, and logs the properties and
        /// the payload.
        /// </summary>
        private async void SendMessage(Object sender, EventArgs e)
        {
            try
            {
                string payload = "";
                if (normalMessageCheckbox.Checked)
                {
                    string dataStr = File.ReadAllText("Messages\\updatemetadata.json");
                    var listOfMessages = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    // The "Idle" key must exist in updatemetadata.json. If it does not, the
                    // indexer throws and the catch at the end logs the error for every tick.
                    payload = JsonConvert.SerializeObject(listOfMessages["Idle"]);
                }
                else
                {
                    if (messageTextBox.Text.ToString() == "")
                    {
                        AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Payload is Empty! Select message from Dropdown!", 1);
                        return;
                    }
                    payload = messageTextBox.Text;
                    JObject obj = JObject.Parse(payload);
                    // This only overwrites an existing "id" field and never adds one. After Send
                    // the first tick sends id 1, the next sends id 2, and so on, because index is
                    // incremented only after SendEventAsync succeeds.
                    if (obj.ContainsKey("id"))
                    {
                        obj["id"] = index;
                        payload = obj.ToString();
                    }
                    if (updateTimeCheckBox.Checked)
                    {
                        if (obj.ContainsKey("timestamp"))
                        {
                            // Replaces only an existing top-level "timestamp", using UTC time in a
                            // year-month-day T hour:minute:second Z layout.
                            obj["timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                            payload = obj.ToString();
                        }
                        if (obj.ContainsKey("eventParameters"))
                        {
                            // eventParameters is copied into a separate JObject, edited, and
                            // assigned back at 1203 so the outer object picks up the changes.
                            JObject childObj = JObject.Parse(obj.SelectToken("eventParameters").ToString());
                            if (childObj.ContainsKey("TelemetryDataLog_1"))
                            {
                                string log1 = childObj["TelemetryDataLog_1"].ToString();
                                // Each data log line is a tab-separated string whose third field
                                // (index 2) is treated as its time. Replace swaps every occurrence
                                // of that exact text for the current UTC time with milliseconds. A
                                // line with fewer than three fields makes substr[2] throw and the
                                // tick is logged as an error.
                                string[] substr = log1.Split('\t');
                                log1 = log1.Replace(substr[2], DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                                childObj["TelemetryDataLog_1"] = log1;
                            }
                            if (childObj.ContainsKey("TelemetryDataLog_2"))
                            {
                                string log2 = childObj["TelemetryDataLog_2"].ToString();
                                string[] substr = log2.Split('\t');
                                log2 = log2.Replace(substr[2], DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                                childObj["TelemetryDataLog_2"] = log2;
                            }
                            if (childObj.ContainsKey("TelemetryDataLog_3"))
                            {
                                string log3 = childObj["TelemetryDataLog_3"].ToString();
                                string[] substr = log3.Split('\t');
                                log3 = log3.Replace(substr[2], DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                                childObj["TelemetryDataLog_3"] = log3;
                            }
                            if (childObj.ContainsKey("TelemetryDataLog_4"))
                            {
                                string log4 = childObj["TelemetryDataLog_4"].ToString();
                                string[] substr = log4.Split('\t');
                                log4 = log4.Replace(substr[2], DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss.fff"));
                                childObj["TelemetryDataLog_4"] = log4;
                            }
                            obj["eventParameters"] = childObj;
                            payload = obj.ToString();
                        }
                    }
                }
                if (payload == "")
                {
                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Payload is Empty! Select message from Dropdown!", 1);
                }
                else
                {

                    // The payload is parsed again because the normal-mode branch never parsed it.
                    // If it has no "device_id", GetValue returns null, the ToString call throws,
                    // and the catch logs the error instead of sending.
                    JObject parsedObject = JObject.Parse(payload);
                    // The body is the exact payload text encoded as UTF-8. The content type and
                    // encoding set next let the hub treat the body as JSON.
                    Microsoft.Azure.Devices.Client.Message message = new Microsoft.Azure.Devices.Client.Message(Encoding.UTF8.GetBytes(payload));
                    message.ContentEncoding = "utf-8";
                    string deviceType = "";
                    string environment = "1";
                    message.ContentType = "application/json";
                    // Application properties travel beside the body. tenant is a fixed value,
                    // device_id is taken from the payload in lowercase, and device_type comes from
                    // the stored provisioning data.
                    message.Properties.Add("tenant", "ralrato");
                    message.Properties.Add("device_id", parsedObject.GetValue("device_id").ToString().ToLower());
                    // deviceIothubPair is keyed by bare ids, so any "dev :"/"test :" prefix is
                    // removed before the lookup. The shared field is overwritten with the bare id.
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] subst = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = subst[1];
                    }
                    // For a device without stored data, device_type stays empty and environment
                    // stays "1".
                    if (deviceIothubPair.ContainsKey(lastProvisionedDeviceId))
                    {
                        deviceType = deviceIothubPair[lastProvisionedDeviceId].DeviceType;
                        environment = deviceIothubPair[lastProvisionedDeviceId].Environment != null ? deviceIothubPair[lastProvisionedDeviceId].Environment : "1";
                    }
                    message.Properties.Add("device_type", deviceType.ToString());
                    // request_type is added only for this one device type string. Each topic's
                    // display text maps to a snake_case value, so the keys here must match the
                    // Items list of mqttTopicDropdown exactly. A topic not listed adds no
                    // request_type.
                    if (deviceType == "revostissueprocessor" && mqttTopicDropdown.SelectedItem.ToString() != null)
                        switch (mqttTopicDropdown.SelectedItem.ToString())
                        {
                            case "Update Metadata":
                                message.Properties.Add("request_type", "update_metadata");
                                break;
                            case "Main Telemetry":
                                message.Properties.Add("request_type", "main_telemetry");
                                break;
                            case "Power Telemetry":
                                message.Properties.Add("request_type", "power_telemetry");
                                break;
                            case "Fault":
                                message.Properties.Add("request_type", "fault_event");
                                break;
                            case "Warning":
                                message.Properties.Add("request_type", "warning_event");
                                break;
                            case "Activity Status":
                                message.Properties.Add("request_type", "activity_event");
                                break;
                            case "Valve Status":
                                message.Properties.Add("request_type", "valve_event");
                                break;
                            case "Data Log Splunk":
                                message.Properties.Add("request_type", "data_log");
                                break;
                            case "Device Metadata":
                                message.Properties.Add("request_type", "device_metadata");
                                break;
                            case "Device Status":
                                message.Properties.Add("request_type", "device_status");
                                break;

                        }
                    // index advances only after a successful send, so a failed tick resends the
                    // same id next time.
                    await deviceClient.SendEventAsync(message);
                    index++;
                    // message.Properties is copied into a plain dictionary only so it can be
                    // serialized as one JSON line for the log.
                    Dictionary<string, string> properties = new Dictionary<string, string>();
                    AddLogsToDeviceConnectConsole("[D2C]: {" + DateTime.Now.ToString() + "} : Message Sent!", 0);
                    AddLogsToDeviceConnectConsole("---------------------------------------------------", 0);
                    foreach (KeyValuePair<string, string> kvp in message.Properties)
                    {
                        properties.Add(kvp.Key, kvp.Value);
                    }
                    AddLogsToDeviceConnectConsole("[D2C]: {" + DateTime.Now.ToString() + " " + JsonConvert.SerializeObject(properties), 0);
                    AddLogsToDeviceConnectConsole("---------------------------------------------------", 0);
                    AddLogsToDeviceConnectConsole("[D2C]: {" + DateTime.Now.ToString() + " " + payload, 0);
                    AddLogsToDeviceConnectConsole("---------------------------------------------------", 0);
                }


            }
            catch (Exception exception)
            {
                AddLogsToDeviceConnectConsole(exception.Message, 1);
                return;
            }

        }

        /// <summary>
        /// Links a user account to the selected device. It maps the chosen type name to its Id,
        /// rebuilds devices from the local .pfx files and removes the display prefix from the id.
        /// It goes on only if a local certificate exists for that device and the name, password and
        /// id are non-empty. The environment stored for the device picks the dev ("1") or test
        /// linking address, and an encrypted token is sent in the headers of a POST with no body.
        /// </summary>
        private async void LinkUserDeviceButton_Click(object sender, EventArgs e)
        {

            string userId = userNameTextBox.Text;
            string password = userPasswordTextBox.Text;
            string deviceId = lastProvisionedDeviceId?.ToLower();
            string deviceType;
            if (deviceTypeLinkDropdown.SelectedItem != null)
            {
                string selectedDeviceType = deviceTypeLinkDropdown.SelectedItem.ToString();
                // This takes the Id of the first device type whose Value equals the selected text,
                // so duplicate Values resolve to the lowest Id because the list was sorted by Id.
                deviceType = deviceTypes.Where(x => x.Value == selectedDeviceType).Select(y => y.Id).FirstOrDefault().ToString();
            }
            else
            {
                AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select Device Type");
                return;
            }

            // devices is refreshed from local certificate files here, so the check below passes
            // only for devices whose .pfx is on this machine. Otherwise the method ends without
            // logging anything.
            GetDeviceList();
            if (deviceId != null && deviceId.Contains(':'))
            {
                string[] substr = deviceId.Split(':');
                deviceId = substr[1];
            }
            if (devices.Contains(deviceId))
            {
                if ((userId != "") && (password != "") && (deviceId != ""))
                {
                    // The file is read only while the cache is empty. If deviceIothubPair.json is
                    // missing, File.ReadAllText throws outside the try below.
                    if (deviceIothubPair.Count == 0)
                    {
                        var fileData = File.ReadAllText("deviceIothubPair.json");
                        deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);
                    }
                    string environment = "1";
                    string userLinkingURL = "";
                    if (deviceIothubPair.ContainsKey(deviceId) && deviceIothubPair[deviceId].Environment != null)
                    {
                        environment = deviceIothubPair[deviceId].Environment;
                    }
                    if (environment == "1")
                    {
                        userLinkingURL = userDeviceLinkingURL;
                    }
                    else
                    {
                        userLinkingURL = userDeviceLinkingTestURL;
                    }
                    JwtInfo jwtInfo = GetUserLinkToken(userId, password, deviceType, deviceId);
                    try
                    {
                        AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Making API Call to User-Linking Service...");

                        var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, userLinkingURL);
                        // The headers are placed on the shared client rather than on the request.
                        // Clear first removes the previous Authorization and encryptedRandomKey
                        // values so they are not duplicated, but these headers remain for any
                        // later request made by this HttpClient.
                        httpClient.DefaultRequestHeaders.Clear();
                        httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("bearer", jwtInfo.EncryptedToken.ToString());
                        httpClient.DefaultRequestHeaders.Add("encryptedRandomKey", jwtInfo.EncryptedRandomKey.ToString());
                        // ConfigureAwait(false) lets the code after this run off the UI thread.
                        // The log helper re-enters the UI thread through BeginInvoke.
                        var result = await httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                        var content = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                        AddLogsToUserDeviceLinkConsole("[C2D]: {" + DateTime.Now.ToString() + "} : " + content);
                    }
                    catch (Exception exception)
                    {
                        AddLogsToUserDeviceLinkConsole("{" + DateTime.Now.ToString() + "} : " + exception.Message);
                    }
                }
                else
                {
                    AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : User Input Data is not filled!");
                }
            }


        }
        /// <summary>
        /// Packs the user name, password, device id and device type Id into claims. EncryptToken
        /// turns them into a JWT and encrypts it, with mode 1 sending its log lines to the
        /// User-Link console.
        /// </summary>
        private JwtInfo GetUserLinkToken(string userId, string password, string deviceType, string deviceId)
        {
            AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Generating Encrypted Token and encrypted Key.");
            List<Claim> claims = new List<Claim>
                {
                    new Claim("username", userId),
                    new Claim("password", password),
                    new Claim("deviceId", deviceId),
                    new Claim("deviceType", deviceType)
                };
            ClaimsIdentity claimsIdentity = new ClaimsIdentity();
            claimsIdentity.AddClaims(claims);
            return EncryptToken(claimsIdentity, 1); //mode 1 - user-linking


        }
        /// <summary>
        /// Builds a JwtInfo in four steps. It loads the RSA public key from publicKey.pem, creates
        /// an unsigned JWT from the claims and stores Rijndael.Encrypt of that JWT as
        /// EncryptedToken. It then generates random key text and stores its RSA encryption with the
        /// public key as EncryptedRandomKey. Mode 0 logs to the provisioning console, mode 1 to the
        /// user-link console, and any other mode logs nothing. A missing publicKey.pem makes
        /// File.ReadAllText throw to the caller.
        /// </summary>
        private JwtInfo EncryptToken(ClaimsIdentity claimsIdentity, int mode)
        {
            JwtInfo jwtInfo = new JwtInfo();
            RSACryptoServiceProvider rsaProvider = RSAKeys.ImportPublicKey(File.ReadAllText("publicKey.pem"));
            // ToXmlString(false) exports only the public parameters, which is the form RSA.Encrypt
            // takes here. The key size passed with it is 2048.
            _publicKey = rsaProvider.ToXmlString(false);
            string jwtToken = CreateToken(claimsIdentity);
            jwtInfo.EncryptedToken = Rijndael.Encrypt(jwtToken);
            if (mode == 0) AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Encrypted Token : " + jwtInfo.EncryptedToken);
            else if (mode == 1) AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Encrypted Token : " + jwtInfo.EncryptedToken);
            string key = Rijndael.GetRandomKeyText();
            jwtInfo.EncryptedRandomKey = RSA.Encrypt(key, _publicKey, 2048);
            if (mode == 0) AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Encrypted Key : " + jwtInfo.EncryptedRandomKey);
            else if (mode == 1) AddLogsToUserDeviceLinkConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Encrypted Key : " + jwtInfo.EncryptedRandomKey);
            return jwtInfo;
        }
        /// <summary>
        /// Claims for provisioning a device. All eight fields have already been validated by the
        /// calling button handler.
        /// </summary>
        private JwtInfo GetToken(string deviceId, string deviceType, string softwareVersion, string firmwareVersion, string timeZone, string serviceRegion, string commercialRegion, string hubRegion)
        {
            AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Generating Encrypted Token and encrypted Key.");
            List<Claim> claims = new List<Claim>
                {
                    new Claim("deviceId", deviceId),
                    new Claim("deviceType", deviceType),
                    new Claim("softwareVersion", softwareVersion),
                    new Claim("firmwareVersion", firmwareVersion),
                    new Claim("timeZone", timeZone),
                    new Claim("serviceRegion", serviceRegion),
                    new Claim("commercialRegion", commercialRegion),
                    new Claim("hubRegion", hubRegion),
                };
            ClaimsIdentity claimsIdentity = new ClaimsIdentity();
            claimsIdentity.AddClaims(claims);
            return EncryptToken(claimsIdentity, 0); //mode 0 - bootstrap
        }

        /// <summary>
        /// Claims for deleting a device. Only the id and the device type Id are sent, as used by
        /// DeleteDeviceAsync.
        /// </summary>
        private JwtInfo GetToken(string deviceId, string deviceType)
        {
            AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Generating Encrypted Token and encrypted Key.");
            List<Claim> claims = new List<Claim>
                {
                    new Claim("deviceId", deviceId),
                    new Claim("deviceType", deviceType),
                };
            ClaimsIdentity claimsIdentity = new ClaimsIdentity();
            claimsIdentity.AddClaims(claims);
            return EncryptToken(claimsIdentity, 0); //mode 0 - bootstrap
        }

        /// <summary>
        /// Creates a JWT whose issuer and audience are the same fixed string. It is valid from now
        /// until one day later. With null signing credentials, JwtSecurityTokenHandler writes an
        /// unsigned token, so the token is protected only by the encryption applied afterwards in
        /// EncryptToken.
        /// </summary>
        public static string CreateToken(ClaimsIdentity claimsIdentity)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var securityToken = tokenHandler.CreateJwtSecurityToken("Revos", "Revos", claimsIdentity, notBefore: DateTime.UtcNow, expires: DateTime.UtcNow.AddDays(1.0), issuedAt: DateTime.UtcNow, signingCredentials: null);
            string token = tokenHandler.WriteToken(securityToken);
            return token;
        }

        /// <summary>
        /// Replaces devices with the service's list for one environment ("1" or "2"), sorted by id.
        /// On any failure the list is left as it was and the error is written to all three
        /// consoles, because this is called from both the provisioning and the other tabs' flows.
        /// </summary>
        private async Task GetProvisionedDevicesList(string environment)
        {
            try
            {
                var result = await httpClient.GetAsync(getDevicesURL + "?Environment=" + environment).ConfigureAwait(false);
                var content = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                devices = JsonConvert.DeserializeObject<List<string>>(content).OrderBy(x => x).ToList();
            }
            catch (Exception e)
            {
                AddLogsToDeviceConnectConsole("{" + DateTime.Now.ToString() + "} :" + e.Message, 0);
                AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} :" + e.Message);
                AddLogsToUserDeviceLinkConsole("{" + DateTime.Now.ToString() + "} :" + e.Message);
            }
        }

        /// <summary>
        /// Maps the chosen topic text to an internal topic key and a template file under Messages.
        /// It fills the message dropdown with the top-level keys of that file, which are the
        /// message type names. Text that matches no branch leaves topic unchanged. The key set here
        /// must match the branches in PopulateMessageTextBox.
        /// </summary>
        private void MqttTopicDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mqttTopicDropdown.SelectedItem.Equals("Update Metadata"))
            {
                // The key is "UpdateMetadata" without a space, while the display text has one.
                // PopulateMessageTextBox tests for this exact key.
                topic = "UpdateMetadata";
                var dataStr = File.ReadAllText("Messages\\updatemetadata.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Main Telemetry"))
            {
                topic = "Main Telemetry";
                var dataStr = File.ReadAllText("Messages\\mainTelemetry.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Power Telemetry"))
            {
                topic = "Power Telemetry";
                var dataStr = File.ReadAllText("Messages\\powerTelemetry.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Fault"))
            {
                topic = "Fault";
                var dataStr = File.ReadAllText("Messages\\fault.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Warning"))
            {
                topic = "Warning";
                var dataStr = File.ReadAllText("Messages\\warning.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Activity Status"))
            {
                // The key is "Activity", not the display text "Activity Status".
                // PopulateMessageTextBox also uses "Activity" to add region fields to
                // eventParameters.
                topic = "Activity";
                var dataStr = File.ReadAllText("Messages\\activity.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Valve Status"))
            {
                topic = "Valve";
                var dataStr = File.ReadAllText("Messages\\valve.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Data Log Splunk"))
            {
                topic = "dataLogSplunk";
                var dataStr = File.ReadAllText("Messages\\dataLogSplunk.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Device Metadata"))
            {
                topic = "deviceMetadata";
                var dataStr = File.ReadAllText("Messages\\deviceMetadata.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            else if (mqttTopicDropdown.SelectedItem.Equals("Device Status"))
            {
                topic = "deviceStatus";
                var dataStr = File.ReadAllText("Messages\\deviceStatus.json");
                var objects = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                List<string> messageTypes = objects.Keys.ToList();
                UpdateMessageDropdown(messageTypes);
            }
            // This runs after the message list has been rebuilt, so a type remembered for this
            // topic can be shown again.
            PrepopulateMessageType();
        }
        /// <summary>
        /// If the user already picked a message type for this topic, it puts that name back in the
        /// dropdown text and refills the payload box. A topic that was never chosen before leaves
        /// the box unchanged. If topic is still null, ContainsKey throws ArgumentNullException and
        /// the catch passes it on.
        /// </summary>
        private void PrepopulateMessageType()
        {
            try
            {
                if (userMessageSelectedDict.ContainsKey(topic))
                {
                    string messageTypeTemp = userMessageSelectedDict[topic];
                    messageDropdown.Text = messageTypeTemp;
                    messageType = messageTypeTemp;
                    PopulateMessageTextBox();
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Clearing the Text as well removes the old topic's message name. The new items keep the
        /// key order of the JSON file.
        /// </summary>
        private void UpdateMessageDropdown(List<string> messageTypes)
        {
            messageDropdown.Items.Clear();
            messageDropdown.Text = "";
            messageTypes.ForEach(x => messageDropdown.Items.Add(x));
        }

        /// <summary>
        /// Records the chosen type for the current topic, replacing any earlier choice, then
        /// rebuilds the payload from the template.
        /// </summary>
        private void MessageDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            messageType = messageDropdown.SelectedItem.ToString();
            if (topic != null)
            {
                if (userMessageSelectedDict.ContainsKey(topic))
                {
                    userMessageSelectedDict.Remove(topic);
                }
                userMessageSelectedDict.Add(topic, messageType);
            }
            PopulateMessageTextBox();
        }



        /// <summary>
        /// Builds the payload for the current topic and messageType. It loads the topic's file and
        /// takes the entry for the type, then sets device_id to the bare last device id and
        /// timezone from deviceMetadataInfo. Fault, Warning and Activity also set commercial_region
        /// and service_region inside eventParameters. deviceMetadata sets four more top-level
        /// fields. A missing type key or eventParameters object throws and is logged, and the box
        /// keeps its old text.
        /// </summary>
        private void PopulateMessageTextBox()
        {
            try
            {
                if (topic == "UpdateMetadata")
                {
                    var dataStr = File.ReadAllText("Messages\\updatemetadata.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    // Json.NET deserializes the values of the dictionary as loose objects.
                    // Serializing one and parsing it again gives an independent JObject whose
                    // fields can be set by name.
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();
                }
                else if (topic == "Main Telemetry")
                {
                    var dataStr = File.ReadAllText("Messages\\mainTelemetry.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();
                }
                else if (topic == "Power Telemetry")
                {
                    var dataStr = File.ReadAllText("Messages\\powerTelemetry.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();
                }
                else if (topic == "Fault")
                {
                    var dataStr = File.ReadAllText("Messages\\fault.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    // SelectToken returns null when eventParameters is absent, and calling
                    // ToString on it throws into the catch. Templates for these three topics
                    // therefore need that object.
                    JObject eventParamObj = JObject.Parse(msgObj.SelectToken("eventParameters").ToString());
                    eventParamObj["commercial_region"] = deviceMetadataInfo["commercialRegion"];
                    eventParamObj["service_region"] = deviceMetadataInfo["serviceRegion"];
                    msgObj["eventParameters"] = eventParamObj;
                    messageTextBox.Text = msgObj.ToString();
                }
                else if (topic == "Warning")
                {
                    var dataStr = File.ReadAllText("Messages\\warning.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    JObject eventParamObj = JObject.Parse(msgObj.SelectToken("eventParameters").ToString());
                    eventParamObj["commercial_region"] = deviceMetadataInfo["commercialRegion"];
                    eventParamObj["service_region"] = deviceMetadataInfo["serviceRegion"];
                    msgObj["eventParameters"] = eventParamObj;
                    messageTextBox.Text = msgObj.ToString();

                }
                else if (topic == "Activity")
                {
                    var dataStr = File.ReadAllText("Messages\\activity.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }

                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    JObject eventParamObj = JObject.Parse(msgObj.SelectToken("eventParameters").ToString());
                    eventParamObj["commercial_region"] = deviceMetadataInfo["commercialRegion"];
                    eventParamObj["service_region"] = deviceMetadataInfo["serviceRegion"];
                    msgObj["eventParameters"] = eventParamObj;
                    messageTextBox.Text = msgObj.ToString();

                }
                else if (topic == "Valve")
                {
                    var dataStr = File.ReadAllText("Messages\\valve.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();

                }
                else if (topic == "dataLogSplunk")
                {
                    var dataStr = File.ReadAllText("Messages\\dataLogSplunk.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();

                }
                else if (topic == "deviceStatus")
                {
                    var dataStr = File.ReadAllText("Messages\\deviceStatus.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    messageTextBox.Text = msgObj.ToString();

                }
                else if (topic == "deviceMetadata")
                {
                    var dataStr = File.ReadAllText("Messages\\deviceMetadata.json");
                    Dictionary<string, object> messageTypes = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataStr);
                    JObject msgObj = JObject.Parse(JsonConvert.SerializeObject(messageTypes[messageType]));
                    if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                    {
                        string[] substr = lastProvisionedDeviceId.Split(':');
                        lastProvisionedDeviceId = substr[1];
                    }
                    msgObj["device_id"] = lastProvisionedDeviceId;
                    msgObj["timezone"] = deviceMetadataInfo["timezone"];
                    msgObj["software_version"] = deviceMetadataInfo["softwareVersion"];
                    msgObj["firmware_version"] = deviceMetadataInfo["firmwareVersion"];
                    msgObj["commercial_region"] = deviceMetadataInfo["commercialRegion"];
                    msgObj["service_region"] = deviceMetadataInfo["serviceRegion"];
                    messageTextBox.Text = msgObj.ToString();
                }
            }
            catch (Exception e)
            {
                AddLogsToDeviceConnectConsole("{" + DateTime.Now.ToString() + "} :" + e.Message, 1);
                return;
            }

        }
        /// <summary>
        /// Validates the form and provisions a new device. Checks run in order: device type,
        /// environment, empty fields, formats, hub region equal to 1, then device id pattern. Each
        /// failed check logs one message and stops. For example "1.0.0" passes the version check
        /// and "1.0" fails. "+05:30" and "05:30" pass the time zone check and "+5:30" fails. A hub
        /// region of "01" converts to 1 and passes.
        /// </summary>
        private async void ProvisionButton_Click(object sender, EventArgs e)
        {
            string deviceId = deviceIdTextBox.Text.ToLower().Trim();
            string timezone = timeZoneTextbox.Text.Trim();
            string softwareVersion = softwareVersionTextbox.Text.Trim();
            string firmwareVersion = firmwareVersionTextbox.Text.Trim();
            string serviceRegion = serviceRegionTextbox.Text.Trim();
            string commercialRegion = commercialRegionTextBox.Text.Trim();
            string hubRegion = hubRegionTextBox.Text.Trim();
            string deviceType;
            if (deviceTypeDropdown.SelectedItem != null)
            {
                string selectedDeviceType = deviceTypeDropdown.SelectedItem.ToString();
                deviceType = deviceTypes.Where(x => x.Value == selectedDeviceType).Select(y => y.Id).FirstOrDefault().ToString();
            }
            else
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select Device Type");
                return;
            }
            string environment;
            // "Dev" in any case maps to environment "1"; any other selection maps to "2". The same
            // code is used in ReprovisionButton_Click and selects the service environment query.
            if (environmentListDropDown.SelectedItem != null) environment = (environmentListDropDown.SelectedItem.ToString().ToLower()) == "dev" ? "1" : "2";
            else
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select the environment");
                return;
            }
            Regex versionRegex = new Regex("^[0-9]+\\.[0-9]+\\.[0-9]+$");
            Regex timezoneRegex = new Regex("^[+-]{0,1}[0-9]{2}:[0-9]{2}$");
            Regex regionRegex = new Regex("^[0-9]+$");
            if (deviceId == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device Id is Empty!");
                return;
            }
            else if (softwareVersion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Software Version is Empty!");
                return;
            }
            else if (firmwareVersion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Firmware Version is Empty!");
                return;
            }
            else if (timezone == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Time Zone is Empty!");
                return;
            }
            else if (serviceRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Service Region is Empty!");
                return;
            }
            else if (commercialRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Commercial Region is Empty!");
                return;
            }
            else if (hubRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Hub Region is Empty!");
                return;
            }
            else if (!versionRegex.IsMatch(softwareVersion))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Software Version is invalid");
                return;
            }
            else if (!versionRegex.IsMatch(firmwareVersion))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Firmware Version is invalid");
                return;
            }
            else if (!timezoneRegex.IsMatch(timezone))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Time Zone is invalid");
                return;
            }
            else if (!regionRegex.IsMatch(serviceRegion))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Service Region is invalid");
                return;
            }
            else if (!regionRegex.IsMatch(commercialRegion))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Commercial Region is invalid");
                return;
            }
            else if (!regionRegex.IsMatch(hubRegion))
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Hub Region is invalid");
                return;
            }
            else if (Convert.ToInt32(hubRegion) != 1)
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Cannot provision device for this hub region");
                return;
            }

            try
            {
                // An id is accepted if it matches any one of three forms. The first is a fixed
                // lowercase prefix followed by lowercase letters, digits or hyphens. The second is
                // "rs", eight digits, a hyphen and 8 to 32 lowercase letters, digits or hyphens.
                // The third is an uppercase "RS" and eight digits followed by 8-4-4-4-12 groups.
                // The third is tested against an uppercase copy, while the id itself stays
                // lowercase from 1755.
                Regex regexPattern1 = new Regex("^revos-uk-[a-z0-9-]+$");
                Regex regexPattern2 = new Regex("^rs[0-9]{8}[-][a-z0-9-]{8,32}$");
                Regex regexPattern3 = new Regex("^RS[0-9]{8}-[A-Z0-9]{8}-([A-Z0-9]{4}-){3}[A-Z0-9]{12}$");
                if (!regexPattern1.IsMatch(deviceId.ToLower()) && !regexPattern2.IsMatch(deviceId.ToLower()) && !regexPattern3.IsMatch(deviceId.ToUpper()))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :Invalid Device ID: The Device ID is alphanumeric, lowercase, and may contain hyphens");
                    return;
                }
                // After registration, GetDeviceList rebuilds devices from local .pfx files,
                // overwriting the service list RegisterDeviceToIoTHub fetched.
                // lastProvisionedDeviceId is then set to this id before the dropdowns are rebuilt,
                // so they select it.
                await RegisterDeviceToIoTHub(deviceId, deviceType, environment, softwareVersion, firmwareVersion, timezone, serviceRegion, commercialRegion, hubRegion).ConfigureAwait(false);
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Updating Provisioned Devices List.");
                GetDeviceList();
                lastProvisionedDeviceId = deviceId;
                UpdateDevicesListDropdown();
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Updated Provisioned Devices List.");
            }
            catch (Exception exception)
            {
                AddLogsToDeviceProvisionConsole("[ERROR]: {" + DateTime.Now.ToString() + "} : " + exception.Message);
                return;
            }
        }

        /// <summary>
        /// Toggles the connection. An existing client is disconnected and the controls go back to
        /// Send mode. Otherwise the device must be in devices and have stored data in
        /// deviceIothubPair. Its certificate "&lt;id&gt;\&lt;id&gt;.pfx" is opened with the stored
        /// SecureString as password and a client is created for the assigned hub. Only when a
        /// client exists afterwards does the UI switch to Stop and lock device and topic selection.
        /// </summary>
        private async Task ConnectDeviceToIoTHubAsync(string deviceId)
        {
            if (deviceId != null && deviceId.Contains(':'))
            {
                string[] sub = deviceId.Split(':');
                deviceId = sub[1];
            }

            if (deviceClient != null)
            {
                AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device is already Connected! Disconnecting Device...", 0);
                DisconnectDevice();
                sendStopButton.Text = "Send";
                provDeviceListDropdown.Enabled = true;
                provDeviceComboBox2.Enabled = true;
                updateTimeCheckBox.Enabled = true;
                frequencyTextBox.Enabled = true;
                mqttTopicDropdown.Enabled = true;
                return;
            }

            if (!devices.Contains(deviceId))
            {
                AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device is Not Provisioned yet. Kindly provision the device first!", 1);
                return;
            }

            try
            {
                // The cache is loaded only when empty. After this, a device missing from it means
                // it was never provisioned from this machine, or its entry was removed, and the
                // user is told to reprovision.
                if (deviceIothubPair.Count == 0)
                {
                    var fileData = File.ReadAllText("deviceIothubPair.json");
                    deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);
                }
                string filePath = deviceId + "\\" + deviceId + ".pfx";
                if (!deviceIothubPair.ContainsKey(deviceId))
                {
                    AddLogsToDeviceConnectConsole("{" + DateTime.Now.ToString() + "} : Device details missing. Please reprovision device", 1);
                    return;
                }
                DeviceIothubData deviceIothubData = deviceIothubPair[deviceId];
                SecurityProviderX509Certificate security = GetSecurityCertificate(filePath, deviceIothubData.SecureString);
                await CreateIoTDeviceClientAsync(security, deviceId, deviceIothubData.AssignedHub);
                // CreateIoTDeviceClientAsync sets deviceClient to null on failure. Returning here
                // keeps the button at "Send", and the caller then logs the null-client message.
                if (deviceClient == null) return;
                sendStopButton.Text = "Stop";
                provDeviceListDropdown.Enabled = false;
                provDeviceComboBox2.Enabled = false;
                updateTimeCheckBox.Enabled = false;
                mqttTopicDropdown.Enabled = false;
            }
            catch (Exception e)
            {
                AddLogsToDeviceConnectConsole("{" + DateTime.Now.ToString() + "} :" + e.Message, 1);
            }

        }

        /// <summary>
        /// Stops the message timer first so no Tick runs against a closing client. It then starts
        /// closing the client and clears the field, so the next Send connects again.
        /// </summary>
        private void DisconnectDevice()
        {
            timer.Stop();
            deviceClient.CloseAsync();
            deviceClient = null;
            AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device Disconnected!!", 0);
        }

        /// <summary>
        /// Creates a client that authenticates with the device's X.509 certificate, limits it to
        /// MQTT over TCP and opens it. Any exception, including a failed open, resets deviceClient
        /// to null so callers see no connection.
        /// </summary>
        private async Task CreateIoTDeviceClientAsync(SecurityProviderX509Certificate security, string deviceId, string iothubHostname)
        {
            try
            {
                var auth = new DeviceAuthenticationWithX509Certificate(deviceId, security.GetAuthenticationCertificate());
                deviceClient = DeviceClient.Create(iothubHostname, auth, Microsoft.Azure.Devices.Client.TransportType.Mqtt_Tcp_Only);
                if (deviceClient == null)
                {
                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Failed to make connection!", 1);
                }
                else
                {

                    await deviceClient.OpenAsync().ConfigureAwait(false);

                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Connected to IoTHub!", 2);
                    AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : You can start Sending Messages now. Cheers!!!", 2);
                }
            }
            catch (Exception e)
            {
                deviceClient = null;
                AddLogsToDeviceConnectConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Couldn't connect to IoTHub.", 1);
                AddLogsToDeviceConnectConsole("{" + DateTime.Now.ToString() + "} :" + e.Message, 1);
            }
        }

        /// <summary>
        /// Loads the PFX with its password. The null second argument means no extra chain
        /// certificates are sent.
        /// </summary>
        private static SecurityProviderX509Certificate GetSecurityCertificate(string filePath, string secureString)
        {
            var certificate = new X509Certificate2(filePath, secureString);
            var auth = new SecurityProviderX509Certificate(certificate, null);
            return auth;
        }

        /// <summary>
        /// Rebuilds devices from every .pfx file below the working directory, using the file name
        /// without extension as the device id. For example "abc\abc.pfx" yields "abc". Any .pfx in
        /// any subfolder is counted, and the same name in two folders appears twice.
        /// </summary>
        private List<string> GetDeviceList()
        {
            List<string> files = new List<string>();
            var items = System.IO.Directory.GetFiles(Environment.CurrentDirectory, "*.pfx", SearchOption.AllDirectories);
            foreach (var eachFile in items)
            {
                files.Add(Path.GetFileNameWithoutExtension(eachFile));
            };
            devices = files;
            return files;
        }

        /// <summary>
        /// Registers a device with the provisioning service for one environment. It first loads
        /// that environment's device list and proceeds only if the id is not already there. The
        /// response's base64 PfxFile is saved as "&lt;id&gt;\&lt;id&gt;.pfx" and the hub name,
        /// password, type, expiry and environment are stored in deviceIothubPair.json. The id is
        /// written to lastProvisionDevice.json and the UI is refreshed. Errors are logged and
        /// rethrown to the button handler.
        /// </summary>
        private async Task RegisterDeviceToIoTHub(string deviceId, string deviceType, string environment, string softwareVersion, string firmwareVersion, string timezone, string serviceRegion, string commercialRegion, string hubRegion)
        {
            await GetProvisionedDevicesList(environment);
            if (!(devices.Contains(deviceId)) && (deviceId != "" || deviceId != null))
            {
                try
                {
                    JwtInfo jwtInfo = GetToken(deviceId, deviceType, softwareVersion, firmwareVersion, timezone, serviceRegion, commercialRegion, hubRegion);

                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Provisioning Device to DPS and IotHub");
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Making API call to Bootstrap Service...");
                    var responseMessage = await httpClient.PostAsJsonAsync(provisionDeviceURL + "?Environment=" + environment, jwtInfo).ConfigureAwait(false);
                    // A non-success status throws before the body is parsed, so a rejected request
                    // logs only the exception message and not the service's reply.
                    responseMessage.EnsureSuccessStatusCode();
                    var content = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                    AddLogsToDeviceProvisionConsole("[C2D]: {" + DateTime.Now.ToString() + "} : " + content);
                    IothubConnectionInfo iothubConnectionInfo = JsonConvert.DeserializeObject<IothubConnectionInfo>(content);
                    // Nothing is written locally unless the service reports the device as assigned
                    // to a hub.
                    if (iothubConnectionInfo.Assigned)
                    {
                        var dir = deviceId.ToLower() ?? "";
                        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        string pfxPath = deviceId.ToLower() + "\\" + deviceId.ToLower() + ".pfx";
                        byte[] pfxFileData = Convert.FromBase64String(iothubConnectionInfo.PfxFile);
                        File.WriteAllBytes(pfxPath, pfxFileData);
                        DeviceIothubData deviceIothubData = new DeviceIothubData
                        {
                            DeviceType = deviceType,
                            SecureString = iothubConnectionInfo.SecureString,
                            PfxFile = iothubConnectionInfo.PfxFile,
                            AssignedHub = iothubConnectionInfo.AssignedIoTHubName,
                            CertificateExpiryDate = iothubConnectionInfo.CertificateExpiryDate,
                            Environment = environment
                        };
                        // Any old entry for this id is dropped first because Dictionary.Add throws
                        // on a duplicate key. The new entry is stored under the lowercase id, the
                        // form every later lookup uses.
                        if (deviceIothubPair.ContainsKey(deviceId))
                        {
                            deviceIothubPair.Remove(deviceId);
                        }
                        deviceIothubPair.Add(deviceId.ToLower(), deviceIothubData);
                        // The whole dictionary is written back, so the file always mirrors the
                        // cache after a successful provisioning.
                        File.WriteAllText("deviceIothubPair.json", JsonConvert.SerializeObject(deviceIothubPair));

                        Device device = new Device { DeviceId = deviceId.ToLower() };
                        File.WriteAllText("lastProvisionDevice.json", JsonConvert.SerializeObject(device));
                        // After the ConfigureAwait(false) awaits above, this code may run off the
                        // UI thread. Each of these helpers re-enters the UI thread through
                        // BeginInvoke.
                        UpdateLastProvisionedDeviceId();
                        UpdateDevicesListDropdown();
                        UpdateDeviceCertificateExpiryDate(iothubConnectionInfo.CertificateExpiryDate);
                        AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device is Provisioned Successfully!");
                    }
                    else
                    {
                        AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device did not Provision!");
                    }
                }
                catch (Exception e)
                {
                    AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} : " + e.Message);
                    throw e;
                }
            }
            else
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device Already Exists!!!");
                return;
            }

        }
        /// <summary>
        /// Shows the certificate expiry in the label as the abbreviated day name, day, abbreviated
        /// month, year and 24-hour time. The time is the clock time of the DateTimeOffset's own
        /// offset. Calls from a worker thread are re-queued on the UI thread.
        /// </summary>
        private void UpdateDeviceCertificateExpiryDate(DateTimeOffset certificateExpiryDate)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() =>
                {
                    UpdateDeviceCertificateExpiryDate(certificateExpiryDate);
                }));
            }
            else deviceCertificateExpiryLabel.Text = certificateExpiryDate.ToString("ddd, dd MMM yyy HH:mm:ss");
        }
        /// <summary>
        /// Deletes the device picked in the provisioning tab's device list. The prefix is stripped,
        /// and the environment and device type are taken from the stored data; both are read only
        /// when an environment is recorded. A device without a stored type is refused, since the
        /// delete token needs it. After a successful delete, its entry is removed from
        /// deviceIothubPair.json.
        /// </summary>
        private async void DeprovisionButton_Click(object sender, EventArgs e)
        {

            if (deviceIdToDelete != null)
            {
                if (deviceIdToDelete.Contains(':'))
                {
                    string[] sub = deviceIdToDelete.Split(':');
                    deviceIdToDelete = sub[1];
                }
                if (deviceIothubPair.Count == 0)
                {
                    var listItems = File.ReadAllText("deviceIothubPair.json");
                    deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(listItems);
                }
                string environment = "1";
                string deviceType = "";
                if (deviceIothubPair.ContainsKey(deviceIdToDelete))
                {
                    if (deviceIothubPair[deviceIdToDelete].Environment != null)
                    {
                        environment = deviceIothubPair[deviceIdToDelete].Environment;
                        deviceType = deviceIothubPair[deviceIdToDelete].DeviceType;
                    }
                }
                // The cache is reloaded from the file here whatever the state above, so
                // deviceIothubPair.json must exist or this throws outside the try.
                var fileData = File.ReadAllText("deviceIothubPair.json");
                deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);

                if (deviceType == "")
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please Reprovision the device before Deprovisioning");
                    return;
                }
                try
                {
                    await DeleteDeviceAsync(deviceIdToDelete, deviceType, environment);
                    // The file is reread after the delete, and the entry is removed and saved. A
                    // failed delete throws from DeleteDeviceAsync first, so the stored data stays
                    // in place.
                    var fileDat = File.ReadAllText("deviceIothubPair.json");
                    deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileDat);
                    if (deviceIothubPair.ContainsKey(deviceIdToDelete))
                    {
                        deviceIothubPair.Remove(deviceIdToDelete);
                    }
                    File.WriteAllText("deviceIothubPair.json", JsonConvert.SerializeObject(deviceIothubPair));
                }
                catch (Exception exception)
                {
                    AddLogsToDeviceProvisionConsole("[ERROR]: {" + DateTime.Now.ToString() + "} : " + exception.Message);
                }
            }
            else AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} : Please Select DeviceId from dropdown.");
        }

        /// <summary>
        /// Sends a delete request with an encrypted token holding the id and type Id. The reply
        /// body is logged before the status check so a failure's text still appears. On success it
        /// deletes the local .pfx and its folder, rebuilds devices from the remaining files, clears
        /// lastProvisionedDeviceId if it was this device and refreshes the dropdowns. Errors are
        /// logged and rethrown.
        /// </summary>
        private async Task DeleteDeviceAsync(string deviceId, string deviceType, string environment)
        {
            try
            {
                var jwtInfo = GetToken(deviceId, deviceType);
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Deleting Device " + deviceId + "...");
                var result = await httpClient.PostAsJsonAsync(deleteDeviceURL + "?Environment=" + environment, jwtInfo).ConfigureAwait(false);
                var content = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                AddLogsToDeviceProvisionConsole("[C2D]: {" + DateTime.Now.ToString() + "} : " + content);
                result.EnsureSuccessStatusCode();
                if (Directory.Exists(deviceId ?? ""))
                {
                    string fileName = (deviceId.ToLower()) + "//" + (deviceId.ToLower()) + ".pfx";
                    if (System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);
                    // Directory.Delete without the recursive flag removes only an empty folder, so
                    // this succeeds only when the .pfx was the folder's only file.
                    Directory.Delete(deviceId ?? "");
                }
                AddLogsToDeviceProvisionConsole("[INFO]: Updating Provisioned Devices List.");
                GetDeviceList();
                if (deviceId == lastProvisionedDeviceId)
                {
                    lastProvisionedDeviceId = null;
                }
                UpdateDevicesListDropdown();
                AddLogsToDeviceProvisionConsole("[INFO]: Updated Provisioned Devices List.");
            }
            catch (Exception e)
            {
                AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} : " + e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Appends a line to the Device Connect console. Calls from worker threads, such as code
        /// after a ConfigureAwait(false) await, are re-queued on the UI thread because controls may
        /// only be touched there.
        /// </summary>
        private void AddLogsToDeviceConnectConsole(string msg, int i)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => { AddLogsToDeviceConnectConsole(msg, i); }));
            }
            else
            {
                consoleTextBox1.AppendText(msg + Environment.NewLine);
            }
        }
        private void AddLogsToUserDeviceLinkConsole(string msg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => { AddLogsToUserDeviceLinkConsole(msg); }));
            }
            else consoleTextBox2.AppendText(msg + Environment.NewLine);
        }
        private void AddLogsToDeviceProvisionConsole(string msg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() => { AddLogsToDeviceProvisionConsole(msg); }));
            }
            else consoleTextBox3.AppendText(msg + Environment.NewLine);
        }

        /// <summary>
        /// Rebuilds the three device dropdowns from devices, labelling each id with "dev :" or
        /// "test :" from its stored environment. deviceIothubPair is reloaded first, with "{}" when
        /// the file does not exist yet. If a last device is known, it is selected in the connect
        /// and link tabs, which raises their change handlers.
        /// </summary>
        private void UpdateDevicesListDropdown()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(() =>
                {
                    UpdateDevicesListDropdown();
                }));
            }
            else
            {
                deviceListDropdown.Items.Clear();
                provDeviceListDropdown.Items.Clear();
                provDeviceComboBox2.Items.Clear();
                deviceListDropdown.Text = "Provisioned Devices List";
                string environmentFilter = "";
                var fileData = File.Exists("deviceIothubPair.json") ? File.ReadAllText("deviceIothubPair.json") : "{}";
                deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);
                foreach (var device in devices)
                {
                    environmentFilter = deviceIothubPair.ContainsKey(device) && deviceIothubPair[device].Environment != null ? deviceIothubPair[device].Environment : "";
                    environmentFilter = (environmentFilter == "1" || environmentFilter == "") ? "dev :" : "test :";
                    deviceListDropdown.Items.Add(environmentFilter + device);
                    provDeviceListDropdown.Items.Add(environmentFilter + device);
                    provDeviceComboBox2.Items.Add(environmentFilter + device);
                }
                // Both selections use the same prefixed text as the items. An id not in devices
                // matches no item and the selection does not change.
                if (lastProvisionedDeviceId != null)
                {
                    environmentFilter = deviceIothubPair.ContainsKey(lastProvisionedDeviceId) && deviceIothubPair[lastProvisionedDeviceId].Environment != null ? deviceIothubPair[lastProvisionedDeviceId].Environment : "";
                    environmentFilter = (environmentFilter == "1" || environmentFilter == "") ? "dev :" : "test :";
                    provDeviceListDropdown.SelectedItem = environmentFilter + lastProvisionedDeviceId;
                    provDeviceComboBox2.SelectedItem = environmentFilter + lastProvisionedDeviceId;
                }
                else
                {
                    deviceListDropdown.Text = "Provisioned Devices List";
                    provDeviceListDropdown.Text = "Provisioned Devices List";
                    provDeviceComboBox2.Text = "Provisioned Devices List";
                }
            }
        }

        /// <summary>
        /// Stores the prefixed entry text, for example "dev :abc". DeprovisionButton_Click strips
        /// the prefix before using it.
        /// </summary>
        private void DeviceListDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            deviceIdToDelete = deviceListDropdown.SelectedItem.ToString();
        }

        /// <summary>
        /// Normal mode always sends the fixed Idle template every 30 seconds. That is why the
        /// topic, message, frequency, timestamp and millisecond controls are all disabled while it
        /// is checked.
        /// </summary>
        private void NormalMessageCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (normalMessageCheckbox.Checked)
            {
                frequencyTextBox.Enabled = false;
                mqttTopicDropdown.Enabled = false;
                messageDropdown.Enabled = false;
                updateTimeCheckBox.Enabled = false;
                millisecComboBox.Enabled = false;
            }
            else
            {
                frequencyTextBox.Enabled = true;
                mqttTopicDropdown.Enabled = true;
                messageDropdown.Enabled = true;
                updateTimeCheckBox.Enabled = true;
                millisecComboBox.Enabled = true;
            }
        }

        #region UIFileOperations
        /// <summary>
        /// Sets which frequency controls are visible and restores the preferences saved by
        /// StoreUserPreferences. Assigning the topic raises MqttTopicDropdown_SelectedIndexChanged,
        /// which loads that topic's message list. Assigning the message type afterwards raises
        /// MessageDropdown_SelectedIndexChanged, which rebuilds the payload box. The edited message
        /// at 2264 is stored only in the local object.
        /// </summary>
        private void UpdateDeviceConnectTab()
        {
            if (okForRelease)
            {
                subSecondCheckBox1.Visible = true;
            }
            else
            {
                subSecondCheckBox1.Visible = false;
            }
            millisecComboBox.Visible = false;
            frequencyTextBox.Visible = true;
            label3.Visible = true;
            if (File.Exists("userSelectedData.json"))
            {
                var settingsData = File.ReadAllText("userSelectedData.json");
                UserSelectedData topicMessagePair = JsonConvert.DeserializeObject<UserSelectedData>(settingsData);
                JObject message = JObject.Parse(topicMessagePair.Message);
                message["device_id"] = lastProvisionedDeviceId;
                if (message.ContainsKey("softwareVersion")) message["softwareVersion"] = deviceMetadataInfo["softwareVersion"];
                topicMessagePair.Message = message.ToString();
                mqttTopicDropdown.SelectedItem = topicMessagePair.Topic;
                messageDropdown.SelectedItem = topicMessagePair.MessageType;
                frequencyTextBox.Text = topicMessagePair.Frequency;
                messageType = topicMessagePair.MessageType;
            }
        }
        #endregion
        /// <summary>
        /// Replaces an existing device's registration. It runs the same field checks as
        /// ProvisionButton_Click, but does not trim or lowercase the id or check its pattern. The
        /// device must be in devices, which here are the local .pfx names. It then deletes the
        /// device, removes its stored entry, registers it again with the new values and refreshes
        /// the lists.
        /// </summary>
        private async void ReprovisionButton_Click(object sender, EventArgs e)
        {
            string deviceId = deviceIdTextBox.Text;
            string softwareVersion = softwareVersionTextbox.Text.Trim();
            string firmwareVersion = firmwareVersionTextbox.Text.Trim();
            string timezone = timeZoneTextbox.Text.Trim();
            string serviceRegion = serviceRegionTextbox.Text.Trim();
            string commercialRegion = commercialRegionTextBox.Text.Trim();
            string hubRegion = hubRegionTextBox.Text.Trim();
            string environment;
            if (environmentListDropDown.SelectedItem != null) environment = (environmentListDropDown.SelectedItem.ToString().ToLower()) == "dev" ? "1" : "2";
            else
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select the environment");
                return;
            }
            string deviceType;
            if (deviceTypeDropdown.SelectedItem != null)
            {
                string selectedDeviceType = deviceTypeDropdown.SelectedItem.ToString();
                deviceType = deviceTypes.Where(x => x.Value == selectedDeviceType).Select(y => y.Id).FirstOrDefault().ToString();
            }
            else
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Please select Device Type");
                return;
            }
            if (deviceId == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Device Id is Empty!");
                return;
            }
            else if (softwareVersion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Software Version is Empty!");
                return;
            }
            else if (firmwareVersion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Firmware Version is Empty!");
                return;
            }
            else if (timezone == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Time Zone is Empty!");
                return;
            }
            else if (serviceRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Service Region is Empty!");
                return;
            }
            else if (commercialRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Commercial Region is Empty!");
                return;
            }
            else if (hubRegion == "")
            {
                AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Hub Region is Empty!");
                return;
            }
            else if (devices.Contains(deviceId))
            {
                Regex versionRegex = new Regex("^[0-9]+\\.[0-9]+\\.[0-9]+$");
                Regex timezoneRegex = new Regex("^[+-]{0,1}[0-9]{2}:[0-9]{2}$");
                Regex regionRegex = new Regex("^[0-9]+$");
                if (!versionRegex.IsMatch(softwareVersion))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Software Version is invalid");
                    return;
                }
                else if (!versionRegex.IsMatch(firmwareVersion))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Firmware Version is invalid");
                    return;
                }
                else if (!timezoneRegex.IsMatch(timezone))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Time Zone is invalid");
                    return;
                }
                else if (!regionRegex.IsMatch(serviceRegion))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Service Region is invalid");
                    return;
                }
                else if (!regionRegex.IsMatch(commercialRegion))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} :  Commercial Region is invalid");
                    return;
                }
                else if (!regionRegex.IsMatch(hubRegion))
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Hub Region is invalid");
                    return;
                }
                else if (Convert.ToInt32(hubRegion) != 1)
                {
                    AddLogsToDeviceProvisionConsole("[INFO]: {" + DateTime.Now.ToString() + "} : Cannot provision device for this hub region");
                    return;
                }
                else
                {
                    try
                    {
                        // The order matters. DeleteDeviceAsync removes the certificate and folder,
                        // the entry is removed from deviceIothubPair.json, and only then does
                        // RegisterDeviceToIoTHub request a new certificate. If the delete throws,
                        // nothing else runs and the catch logs it.
                        await DeleteDeviceAsync(deviceId, deviceType, environment);
                        var fileData = File.ReadAllText("deviceIothubPair.json");
                        deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);
                        if (deviceIothubPair.ContainsKey(deviceId))
                        {
                            deviceIothubPair.Remove(deviceId);
                        }
                        File.WriteAllText("deviceIothubPair.json", JsonConvert.SerializeObject(deviceIothubPair));
                        await RegisterDeviceToIoTHub(deviceId, deviceType, environment, softwareVersion, firmwareVersion, timezone, serviceRegion, commercialRegion, hubRegion).ConfigureAwait(false);
                        GetDeviceList();
                        UpdateDevicesListDropdown();
                    }
                    catch (Exception exception)
                    {
                        AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} : " + exception.Message);
                    }
                }
            }
            else
            {
                AddLogsToDeviceProvisionConsole("{" + DateTime.Now.ToString() + "} : Device is not provisioned on this environment");
                return;
            }
        }

        /// <summary>
        /// Makes the chosen entry the current device. The "dev :"/"test :" prefix is stripped, for
        /// example "test :abc" becomes "abc", and the selection is mirrored into the link tab
        /// combo. If that changes the combo's selection, its handler runs and stores the prefixed
        /// text back into lastProvisionedDeviceId. That is why the label can show the prefix and
        /// why the prefix is stripped again before device_id is written into the payload.
        /// </summary>
        private void provDeviceListDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            lastProvisionedDeviceId = provDeviceListDropdown.SelectedItem.ToString();
            if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
            {
                string[] sub = lastProvisionedDeviceId.Split(':');
                lastProvisionedDeviceId = sub[1];
            }
            provDeviceComboBox2.SelectedItem = provDeviceListDropdown.SelectedItem.ToString();
            lastProvisionedDevice.Text = lastProvisionedDeviceId;
            // The cache is reloaded so that SendMessage finds the chosen device's type and
            // environment.
            var fileData = File.ReadAllText("deviceIothubPair.json");
            deviceIothubPair = JsonConvert.DeserializeObject<Dictionary<string, DeviceIothubData>>(fileData);
            if (messageTextBox.Text != "")
            {
                JObject message = JObject.Parse(messageTextBox.Text);
                if (lastProvisionedDeviceId != null && lastProvisionedDeviceId.Contains(":"))
                {
                    string[] substr = lastProvisionedDeviceId.Split(':');
                    lastProvisionedDeviceId = substr[1];
                }
                message["device_id"] = lastProvisionedDeviceId;
                messageTextBox.Text = message.ToString();
            }
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            consoleTextBox1.Clear();
        }

        private void ClearButton2_Click(object sender, EventArgs e)
        {
            consoleTextBox2.Clear();
        }

        private void ClearButton3_Click(object sender, EventArgs e)
        {
            consoleTextBox3.Clear();
        }

        /// <summary>
        /// Stores the selected text as it is, prefix included, and mirrors it into the connect tab
        /// dropdown. The payload's device_id also gets the prefixed text. Other methods remove the
        /// prefix before looking the id up.
        /// </summary>
        private void provDeviceComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            lastProvisionedDeviceId = provDeviceComboBox2.SelectedItem.ToString();
            provDeviceListDropdown.SelectedItem = provDeviceComboBox2.SelectedItem.ToString();
            lastProvisionedDevice.Text = lastProvisionedDeviceId;
            if (messageTextBox.Text != "")
            {
                JObject message = JObject.Parse(messageTextBox.Text);
                message["device_id"] = lastProvisionedDeviceId;
                messageTextBox.Text = message.ToString();
            }
        }
        /// <summary>
        /// Opens the settings dialog modally with the same metadata dictionary used by
        /// PopulateMessageTextBox and UpdateDeviceConnectTab.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SettingsPopup settingsPopup = new SettingsPopup(deviceMetadataInfo, isValid);
            settingsPopup.ShowDialog();
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            SettingsPopup settingsPopup = new SettingsPopup(deviceMetadataInfo, isValid);
            settingsPopup.ShowDialog();
        }

        /// <summary>
        /// The millisecond combo sits at almost the same spot as the seconds box. Only one of them
        /// is visible at a time, and the "sec." label is hidden with the seconds box.
        /// </summary>
        private void subSecondCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (subSecondCheckBox1.Checked)
            {
                millisecComboBox.Visible = true;
                frequencyTextBox.Visible = false;
                label3.Visible = false;
            }
            else
            {
                millisecComboBox.Visible = false;
                frequencyTextBox.Visible = true;
                label3.Visible = true;
            }
        }
    }
}
