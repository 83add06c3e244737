namespace DeviceProvisioningDesktopApp
{
    partial class DeviceSimulator
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceSimulator));
            this.deviceProvisionTab = new System.Windows.Forms.TabPage();
            this.environmentListDropDown = new System.Windows.Forms.ComboBox();
            this.hubRegionTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.commercialRegionTextBox = new System.Windows.Forms.TextBox();
            this.serviceRegionTextbox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.timeZoneTextbox = new System.Windows.Forms.TextBox();
            this.firmwareVersionTextbox = new System.Windows.Forms.TextBox();
            this.softwareVersionTextbox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.consoleTextBox3 = new System.Windows.Forms.TextBox();
            this.deviceIdTextBox = new System.Windows.Forms.TextBox();
            this.deviceTypeDropdown = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ClearButton3 = new System.Windows.Forms.Button();
            this.reprovisionButton = new System.Windows.Forms.Button();
            this.deviceCertificateExpiryLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.deviceListDropdown = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.provisionButton = new System.Windows.Forms.Button();
            this.deprovisionButton = new System.Windows.Forms.Button();
            this.deviceUserLinkTab = new System.Windows.Forms.TabPage();
            this.deviceTypeLinkDropdown = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.provDeviceComboBox2 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lastProvisionedDevice = new System.Windows.Forms.Label();
            this.ClearButton2 = new System.Windows.Forms.Button();
            this.consoleTextBox2 = new System.Windows.Forms.TextBox();
            this.userPasswordTextBox = new System.Windows.Forms.TextBox();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.linkUserDeviceButton = new System.Windows.Forms.Button();
            this.deviceConnectTab = new System.Windows.Forms.TabPage();
            this.millisecComboBox = new System.Windows.Forms.ComboBox();
            this.subSecondCheckBox1 = new System.Windows.Forms.CheckBox();
            this.updateTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.provDeviceListDropdown = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.messageDropdown = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.normalMessageCheckbox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.frequencyTextBox = new System.Windows.Forms.TextBox();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.consoleTextBox1 = new System.Windows.Forms.TextBox();
            this.sendStopButton = new System.Windows.Forms.Button();
            this.mqttTopicDropdown = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.deviceProvisionTab.SuspendLayout();
            this.deviceUserLinkTab.SuspendLayout();
            this.deviceConnectTab.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceProvisionTab
            // 
            this.deviceProvisionTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceProvisionTab.BackgroundImage")));
            this.deviceProvisionTab.Controls.Add(this.environmentListDropDown);
            this.deviceProvisionTab.Controls.Add(this.hubRegionTextBox);
            this.deviceProvisionTab.Controls.Add(this.label18);
            this.deviceProvisionTab.Controls.Add(this.commercialRegionTextBox);
            this.deviceProvisionTab.Controls.Add(this.serviceRegionTextbox);
            this.deviceProvisionTab.Controls.Add(this.label17);
            this.deviceProvisionTab.Controls.Add(this.label16);
            this.deviceProvisionTab.Controls.Add(this.timeZoneTextbox);
            this.deviceProvisionTab.Controls.Add(this.firmwareVersionTextbox);
            this.deviceProvisionTab.Controls.Add(this.softwareVersionTextbox);
            this.deviceProvisionTab.Controls.Add(this.label15);
            this.deviceProvisionTab.Controls.Add(this.label12);
            this.deviceProvisionTab.Controls.Add(this.label11);
            this.deviceProvisionTab.Controls.Add(this.consoleTextBox3);
            this.deviceProvisionTab.Controls.Add(this.deviceIdTextBox);
            this.deviceProvisionTab.Controls.Add(this.deviceTypeDropdown);
            this.deviceProvisionTab.Controls.Add(this.label13);
            this.deviceProvisionTab.Controls.Add(this.ClearButton3);
            this.deviceProvisionTab.Controls.Add(this.reprovisionButton);
            this.deviceProvisionTab.Controls.Add(this.deviceCertificateExpiryLabel);
            this.deviceProvisionTab.Controls.Add(this.label9);
            this.deviceProvisionTab.Controls.Add(this.deviceListDropdown);
            this.deviceProvisionTab.Controls.Add(this.label1);
            this.deviceProvisionTab.Controls.Add(this.provisionButton);
            this.deviceProvisionTab.Controls.Add(this.deprovisionButton);
            this.deviceProvisionTab.Location = new System.Drawing.Point(4, 26);
            this.deviceProvisionTab.Name = "deviceProvisionTab";
            this.deviceProvisionTab.Size = new System.Drawing.Size(865, 502);
            this.deviceProvisionTab.TabIndex = 2;
            this.deviceProvisionTab.Text = "Device Provision";
            this.deviceProvisionTab.UseVisualStyleBackColor = true;
            // 
            // environmentListDropDown
            // 
            this.environmentListDropDown.CausesValidation = false;
            this.environmentListDropDown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.environmentListDropDown.FormattingEnabled = true;
            this.environmentListDropDown.Items.AddRange(new object[] {
            "Dev",
            "Test"});
            this.environmentListDropDown.Location = new System.Drawing.Point(540, 47);
            this.environmentListDropDown.Name = "environmentListDropDown";
            this.environmentListDropDown.Size = new System.Drawing.Size(212, 26);
            this.environmentListDropDown.TabIndex = 62;
            this.environmentListDropDown.Text = "Environment List";
            // 
            // hubRegionTextBox
            // 
            this.hubRegionTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hubRegionTextBox.Location = new System.Drawing.Point(224, 244);
            this.hubRegionTextBox.MaxLength = 30;
            this.hubRegionTextBox.Name = "hubRegionTextBox";
            this.hubRegionTextBox.Size = new System.Drawing.Size(204, 26);
            this.hubRegionTextBox.TabIndex = 61;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(32, 244);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(117, 22);
            this.label18.TabIndex = 60;
            this.label18.Text = "Hub Region";
            // 
            // commercialRegionTextBox
            // 
            this.commercialRegionTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commercialRegionTextBox.Location = new System.Drawing.Point(225, 211);
            this.commercialRegionTextBox.MaxLength = 30;
            this.commercialRegionTextBox.Name = "commercialRegionTextBox";
            this.commercialRegionTextBox.Size = new System.Drawing.Size(204, 26);
            this.commercialRegionTextBox.TabIndex = 57;
            // 
            // serviceRegionTextbox
            // 
            this.serviceRegionTextbox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serviceRegionTextbox.Location = new System.Drawing.Point(225, 177);
            this.serviceRegionTextbox.MaxLength = 30;
            this.serviceRegionTextbox.Name = "serviceRegionTextbox";
            this.serviceRegionTextbox.Size = new System.Drawing.Size(204, 26);
            this.serviceRegionTextbox.TabIndex = 56;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(29, 209);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(191, 22);
            this.label17.TabIndex = 55;
            this.label17.Text = "Commercial Region";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(27, 177);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 22);
            this.label16.TabIndex = 54;
            this.label16.Text = "Service Region";
            // 
            // timeZoneTextbox
            // 
            this.timeZoneTextbox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeZoneTextbox.Location = new System.Drawing.Point(225, 146);
            this.timeZoneTextbox.MaxLength = 30;
            this.timeZoneTextbox.Name = "timeZoneTextbox";
            this.timeZoneTextbox.Size = new System.Drawing.Size(204, 26);
            this.timeZoneTextbox.TabIndex = 53;
            // 
            // firmwareVersionTextbox
            // 
            this.firmwareVersionTextbox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firmwareVersionTextbox.Location = new System.Drawing.Point(225, 113);
            this.firmwareVersionTextbox.MaxLength = 30;
            this.firmwareVersionTextbox.Name = "firmwareVersionTextbox";
            this.firmwareVersionTextbox.Size = new System.Drawing.Size(204, 26);
            this.firmwareVersionTextbox.TabIndex = 52;
            // 
            // softwareVersionTextbox
            // 
            this.softwareVersionTextbox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.softwareVersionTextbox.Location = new System.Drawing.Point(225, 79);
            this.softwareVersionTextbox.MaxLength = 30;
            this.softwareVersionTextbox.Name = "softwareVersionTextbox";
            this.softwareVersionTextbox.Size = new System.Drawing.Size(204, 26);
            this.softwareVersionTextbox.TabIndex = 51;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(27, 143);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(107, 22);
            this.label15.TabIndex = 50;
            this.label15.Text = "Time Zone";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(27, 108);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(173, 22);
            this.label12.TabIndex = 49;
            this.label12.Text = "Firmware Version";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(27, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(168, 22);
            this.label11.TabIndex = 48;
            this.label11.Text = "Software Version";
            // 
            // consoleTextBox3
            // 
            this.consoleTextBox3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consoleTextBox3.Location = new System.Drawing.Point(4, 295);
            this.consoleTextBox3.Multiline = true;
            this.consoleTextBox3.Name = "consoleTextBox3";
            this.consoleTextBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.consoleTextBox3.Size = new System.Drawing.Size(858, 203);
            this.consoleTextBox3.TabIndex = 35;
            // 
            // deviceIdTextBox
            // 
            this.deviceIdTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIdTextBox.Location = new System.Drawing.Point(225, 11);
            this.deviceIdTextBox.MaxLength = 47;
            this.deviceIdTextBox.Name = "deviceIdTextBox";
            this.deviceIdTextBox.Size = new System.Drawing.Size(204, 26);
            this.deviceIdTextBox.TabIndex = 34;
            // 
            // deviceTypeDropdown
            // 
            this.deviceTypeDropdown.FormattingEnabled = true;
            this.deviceTypeDropdown.Location = new System.Drawing.Point(225, 46);
            this.deviceTypeDropdown.Margin = new System.Windows.Forms.Padding(2);
            this.deviceTypeDropdown.Name = "deviceTypeDropdown";
            this.deviceTypeDropdown.Size = new System.Drawing.Size(204, 25);
            this.deviceTypeDropdown.TabIndex = 47;
            this.deviceTypeDropdown.Text = "Device Types";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(30, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(186, 22);
            this.label13.TabIndex = 46;
            this.label13.Text = "Select Device Type";
            // 
            // ClearButton3
            // 
            this.ClearButton3.Location = new System.Drawing.Point(760, 254);
            this.ClearButton3.Margin = new System.Windows.Forms.Padding(2);
            this.ClearButton3.Name = "ClearButton3";
            this.ClearButton3.Size = new System.Drawing.Size(98, 36);
            this.ClearButton3.TabIndex = 41;
            this.ClearButton3.Text = "Clear Logs";
            this.ClearButton3.UseVisualStyleBackColor = true;
            this.ClearButton3.Click += new System.EventHandler(this.ClearButton3_Click);
            // 
            // reprovisionButton
            // 
            this.reprovisionButton.AutoSize = true;
            this.reprovisionButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.reprovisionButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.reprovisionButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reprovisionButton.ForeColor = System.Drawing.SystemColors.Window;
            this.reprovisionButton.Location = new System.Drawing.Point(540, 179);
            this.reprovisionButton.Name = "reprovisionButton";
            this.reprovisionButton.Size = new System.Drawing.Size(212, 38);
            this.reprovisionButton.TabIndex = 40;
            this.reprovisionButton.Text = "Reprovision";
            this.reprovisionButton.UseVisualStyleBackColor = false;
            this.reprovisionButton.Click += new System.EventHandler(this.ReprovisionButton_Click);
            // 
            // deviceCertificateExpiryLabel
            // 
            this.deviceCertificateExpiryLabel.AutoSize = true;
            this.deviceCertificateExpiryLabel.BackColor = System.Drawing.Color.Transparent;
            this.deviceCertificateExpiryLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceCertificateExpiryLabel.Location = new System.Drawing.Point(502, 263);
            this.deviceCertificateExpiryLabel.Name = "deviceCertificateExpiryLabel";
            this.deviceCertificateExpiryLabel.Size = new System.Drawing.Size(60, 18);
            this.deviceCertificateExpiryLabel.TabIndex = 39;
            this.deviceCertificateExpiryLabel.Text = "<Date>";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(501, 230);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(291, 22);
            this.label9.TabIndex = 38;
            this.label9.Text = "Device Certificate Expiry Date:";
            // 
            // deviceListDropdown
            // 
            this.deviceListDropdown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceListDropdown.FormattingEnabled = true;
            this.deviceListDropdown.Location = new System.Drawing.Point(505, 13);
            this.deviceListDropdown.Name = "deviceListDropdown";
            this.deviceListDropdown.Size = new System.Drawing.Size(287, 26);
            this.deviceListDropdown.TabIndex = 36;
            this.deviceListDropdown.Text = "Provisioned Devices List";
            this.deviceListDropdown.SelectedIndexChanged += new System.EventHandler(this.DeviceListDropdown_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(27, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 22);
            this.label1.TabIndex = 33;
            this.label1.Text = "Enter Device ID";
            // 
            // provisionButton
            // 
            this.provisionButton.AutoSize = true;
            this.provisionButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.provisionButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.provisionButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.provisionButton.ForeColor = System.Drawing.SystemColors.Window;
            this.provisionButton.Location = new System.Drawing.Point(540, 83);
            this.provisionButton.Name = "provisionButton";
            this.provisionButton.Size = new System.Drawing.Size(212, 38);
            this.provisionButton.TabIndex = 31;
            this.provisionButton.Text = "Provision";
            this.provisionButton.UseVisualStyleBackColor = false;
            this.provisionButton.Click += new System.EventHandler(this.ProvisionButton_Click);
            // 
            // deprovisionButton
            // 
            this.deprovisionButton.AutoSize = true;
            this.deprovisionButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.deprovisionButton.FlatAppearance.BorderColor = System.Drawing.Color.Blue;
            this.deprovisionButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deprovisionButton.ForeColor = System.Drawing.SystemColors.Window;
            this.deprovisionButton.Location = new System.Drawing.Point(540, 131);
            this.deprovisionButton.Name = "deprovisionButton";
            this.deprovisionButton.Size = new System.Drawing.Size(212, 38);
            this.deprovisionButton.TabIndex = 32;
            this.deprovisionButton.Text = "Deprovision";
            this.deprovisionButton.UseVisualStyleBackColor = false;
            this.deprovisionButton.Click += new System.EventHandler(this.DeprovisionButton_Click);
            // 
            // deviceUserLinkTab
            // 
            this.deviceUserLinkTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceUserLinkTab.BackgroundImage")));
            this.deviceUserLinkTab.Controls.Add(this.deviceTypeLinkDropdown);
            this.deviceUserLinkTab.Controls.Add(this.label14);
            this.deviceUserLinkTab.Controls.Add(this.provDeviceComboBox2);
            this.deviceUserLinkTab.Controls.Add(this.label7);
            this.deviceUserLinkTab.Controls.Add(this.lastProvisionedDevice);
            this.deviceUserLinkTab.Controls.Add(this.ClearButton2);
            this.deviceUserLinkTab.Controls.Add(this.consoleTextBox2);
            this.deviceUserLinkTab.Controls.Add(this.userPasswordTextBox);
            this.deviceUserLinkTab.Controls.Add(this.userNameTextBox);
            this.deviceUserLinkTab.Controls.Add(this.label2);
            this.deviceUserLinkTab.Controls.Add(this.label4);
            this.deviceUserLinkTab.Controls.Add(this.linkUserDeviceButton);
            this.deviceUserLinkTab.Location = new System.Drawing.Point(4, 26);
            this.deviceUserLinkTab.Name = "deviceUserLinkTab";
            this.deviceUserLinkTab.Padding = new System.Windows.Forms.Padding(3);
            this.deviceUserLinkTab.Size = new System.Drawing.Size(865, 502);
            this.deviceUserLinkTab.TabIndex = 1;
            this.deviceUserLinkTab.Text = "User-Link Device";
            this.deviceUserLinkTab.UseVisualStyleBackColor = true;
            // 
            // deviceTypeLinkDropdown
            // 
            this.deviceTypeLinkDropdown.FormattingEnabled = true;
            this.deviceTypeLinkDropdown.Location = new System.Drawing.Point(295, 138);
            this.deviceTypeLinkDropdown.Margin = new System.Windows.Forms.Padding(2);
            this.deviceTypeLinkDropdown.Name = "deviceTypeLinkDropdown";
            this.deviceTypeLinkDropdown.Size = new System.Drawing.Size(238, 25);
            this.deviceTypeLinkDropdown.TabIndex = 48;
            this.deviceTypeLinkDropdown.Text = "Device Types";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(59, 140);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(124, 22);
            this.label14.TabIndex = 43;
            this.label14.Text = "Device Type";
            // 
            // provDeviceComboBox2
            // 
            this.provDeviceComboBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.provDeviceComboBox2.FormattingEnabled = true;
            this.provDeviceComboBox2.Location = new System.Drawing.Point(295, 32);
            this.provDeviceComboBox2.Name = "provDeviceComboBox2";
            this.provDeviceComboBox2.Size = new System.Drawing.Size(238, 26);
            this.provDeviceComboBox2.TabIndex = 42;
            this.provDeviceComboBox2.Text = "Provisioned Devices List";
            this.provDeviceComboBox2.SelectedIndexChanged += new System.EventHandler(this.provDeviceComboBox2_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(59, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(184, 22);
            this.label7.TabIndex = 41;
            this.label7.Text = "Device Connected ";
            // 
            // lastProvisionedDevice
            // 
            this.lastProvisionedDevice.AutoSize = true;
            this.lastProvisionedDevice.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.lastProvisionedDevice.Location = new System.Drawing.Point(539, 34);
            this.lastProvisionedDevice.Name = "lastProvisionedDevice";
            this.lastProvisionedDevice.Size = new System.Drawing.Size(200, 22);
            this.lastProvisionedDevice.TabIndex = 40;
            this.lastProvisionedDevice.Text = "<Last Connected Id>";
            this.lastProvisionedDevice.Visible = false;
            // 
            // ClearButton2
            // 
            this.ClearButton2.Location = new System.Drawing.Point(745, 200);
            this.ClearButton2.Margin = new System.Windows.Forms.Padding(2);
            this.ClearButton2.Name = "ClearButton2";
            this.ClearButton2.Size = new System.Drawing.Size(98, 34);
            this.ClearButton2.TabIndex = 39;
            this.ClearButton2.Text = "Clear Logs";
            this.ClearButton2.UseVisualStyleBackColor = true;
            this.ClearButton2.Click += new System.EventHandler(this.ClearButton2_Click);
            // 
            // consoleTextBox2
            // 
            this.consoleTextBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consoleTextBox2.Location = new System.Drawing.Point(6, 256);
            this.consoleTextBox2.Multiline = true;
            this.consoleTextBox2.Name = "consoleTextBox2";
            this.consoleTextBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.consoleTextBox2.Size = new System.Drawing.Size(853, 243);
            this.consoleTextBox2.TabIndex = 29;
            // 
            // userPasswordTextBox
            // 
            this.userPasswordTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userPasswordTextBox.Location = new System.Drawing.Point(295, 102);
            this.userPasswordTextBox.Name = "userPasswordTextBox";
            this.userPasswordTextBox.PasswordChar = '*';
            this.userPasswordTextBox.Size = new System.Drawing.Size(238, 26);
            this.userPasswordTextBox.TabIndex = 26;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameTextBox.Location = new System.Drawing.Point(295, 67);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(238, 26);
            this.userNameTextBox.TabIndex = 23;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(59, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(165, 22);
            this.label2.TabIndex = 22;
            this.label2.Text = "Enter User Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(59, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(158, 22);
            this.label4.TabIndex = 25;
            this.label4.Text = "Enter Password";
            // 
            // linkUserDeviceButton
            // 
            this.linkUserDeviceButton.AutoSize = true;
            this.linkUserDeviceButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.linkUserDeviceButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.linkUserDeviceButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkUserDeviceButton.ForeColor = System.Drawing.SystemColors.Window;
            this.linkUserDeviceButton.Location = new System.Drawing.Point(336, 202);
            this.linkUserDeviceButton.Name = "linkUserDeviceButton";
            this.linkUserDeviceButton.Size = new System.Drawing.Size(137, 38);
            this.linkUserDeviceButton.TabIndex = 21;
            this.linkUserDeviceButton.Text = "Link Device";
            this.linkUserDeviceButton.UseVisualStyleBackColor = false;
            this.linkUserDeviceButton.Click += new System.EventHandler(this.LinkUserDeviceButton_Click);
            // 
            // deviceConnectTab
            // 
            this.deviceConnectTab.AllowDrop = true;
            this.deviceConnectTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceConnectTab.BackgroundImage")));
            this.deviceConnectTab.Controls.Add(this.millisecComboBox);
            this.deviceConnectTab.Controls.Add(this.subSecondCheckBox1);
            this.deviceConnectTab.Controls.Add(this.updateTimeCheckBox);
            this.deviceConnectTab.Controls.Add(this.button1);
            this.deviceConnectTab.Controls.Add(this.ClearButton);
            this.deviceConnectTab.Controls.Add(this.provDeviceListDropdown);
            this.deviceConnectTab.Controls.Add(this.label3);
            this.deviceConnectTab.Controls.Add(this.label10);
            this.deviceConnectTab.Controls.Add(this.messageDropdown);
            this.deviceConnectTab.Controls.Add(this.label8);
            this.deviceConnectTab.Controls.Add(this.normalMessageCheckbox);
            this.deviceConnectTab.Controls.Add(this.label6);
            this.deviceConnectTab.Controls.Add(this.label5);
            this.deviceConnectTab.Controls.Add(this.frequencyTextBox);
            this.deviceConnectTab.Controls.Add(this.messageTextBox);
            this.deviceConnectTab.Controls.Add(this.consoleTextBox1);
            this.deviceConnectTab.Controls.Add(this.sendStopButton);
            this.deviceConnectTab.Controls.Add(this.mqttTopicDropdown);
            this.deviceConnectTab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceConnectTab.Location = new System.Drawing.Point(4, 26);
            this.deviceConnectTab.Name = "deviceConnectTab";
            this.deviceConnectTab.Padding = new System.Windows.Forms.Padding(3);
            this.deviceConnectTab.Size = new System.Drawing.Size(865, 502);
            this.deviceConnectTab.TabIndex = 0;
            this.deviceConnectTab.Text = "Device Connect";
            this.deviceConnectTab.UseVisualStyleBackColor = true;
            // 
            // millisecComboBox
            // 
            this.millisecComboBox.FormattingEnabled = true;
            this.millisecComboBox.Items.AddRange(new object[] {
            "200",
            "500"});
            this.millisecComboBox.Location = new System.Drawing.Point(746, 27);
            this.millisecComboBox.Name = "millisecComboBox";
            this.millisecComboBox.Size = new System.Drawing.Size(109, 26);
            this.millisecComboBox.TabIndex = 42;
            this.millisecComboBox.Text = "Millisecond";
            // 
            // subSecondCheckBox1
            // 
            this.subSecondCheckBox1.AutoSize = true;
            this.subSecondCheckBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subSecondCheckBox1.Location = new System.Drawing.Point(404, 64);
            this.subSecondCheckBox1.Name = "subSecondCheckBox1";
            this.subSecondCheckBox1.Size = new System.Drawing.Size(246, 23);
            this.subSecondCheckBox1.TabIndex = 41;
            this.subSecondCheckBox1.Text = "Allow sub-second frequency";
            this.subSecondCheckBox1.UseVisualStyleBackColor = true;
            this.subSecondCheckBox1.CheckedChanged += new System.EventHandler(this.subSecondCheckBox1_CheckedChanged);
            // 
            // updateTimeCheckBox
            // 
            this.updateTimeCheckBox.AutoSize = true;
            this.updateTimeCheckBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.updateTimeCheckBox.Location = new System.Drawing.Point(570, 93);
            this.updateTimeCheckBox.Name = "updateTimeCheckBox";
            this.updateTimeCheckBox.Size = new System.Drawing.Size(211, 23);
            this.updateTimeCheckBox.TabIndex = 40;
            this.updateTimeCheckBox.Text = "Auto Update Timestamp";
            this.updateTimeCheckBox.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.SystemColors.Window;
            this.button1.Image = global::DeviceProvisioningDesktopApp.Properties.Resources.settings;
            this.button1.Location = new System.Drawing.Point(787, 71);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(36, 36);
            this.button1.TabIndex = 39;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new System.Drawing.Point(734, 127);
            this.ClearButton.Margin = new System.Windows.Forms.Padding(2);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(98, 34);
            this.ClearButton.TabIndex = 38;
            this.ClearButton.Text = "Clear Logs";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // provDeviceListDropdown
            // 
            this.provDeviceListDropdown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.provDeviceListDropdown.FormattingEnabled = true;
            this.provDeviceListDropdown.Location = new System.Drawing.Point(29, 55);
            this.provDeviceListDropdown.Name = "provDeviceListDropdown";
            this.provDeviceListDropdown.Size = new System.Drawing.Size(340, 26);
            this.provDeviceListDropdown.TabIndex = 37;
            this.provDeviceListDropdown.Text = "Provisioned Devices List";
            this.provDeviceListDropdown.SelectedIndexChanged += new System.EventHandler(this.provDeviceListDropdown_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(815, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 19);
            this.label3.TabIndex = 31;
            this.label3.Text = "sec.";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(20, 138);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(496, 19);
            this.label10.TabIndex = 30;
            this.label10.Text = "Drop Down Messages: Pre-defined messages for selected Topic";
            // 
            // messageDropdown
            // 
            this.messageDropdown.FormattingEnabled = true;
            this.messageDropdown.Location = new System.Drawing.Point(404, 90);
            this.messageDropdown.Name = "messageDropdown";
            this.messageDropdown.Size = new System.Drawing.Size(148, 26);
            this.messageDropdown.TabIndex = 28;
            this.messageDropdown.Text = "Messages";
            this.messageDropdown.SelectedIndexChanged += new System.EventHandler(this.MessageDropdown_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(20, 93);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(180, 19);
            this.label8.TabIndex = 26;
            this.label8.Text = "Send MQTT Message :";
            // 
            // normalMessageCheckbox
            // 
            this.normalMessageCheckbox.AutoSize = true;
            this.normalMessageCheckbox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normalMessageCheckbox.Location = new System.Drawing.Point(406, 30);
            this.normalMessageCheckbox.Name = "normalMessageCheckbox";
            this.normalMessageCheckbox.Size = new System.Drawing.Size(220, 23);
            this.normalMessageCheckbox.TabIndex = 25;
            this.normalMessageCheckbox.Text = "Normal Device Messages";
            this.normalMessageCheckbox.UseVisualStyleBackColor = true;
            this.normalMessageCheckbox.CheckedChanged += new System.EventHandler(this.NormalMessageCheckbox_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(25, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(159, 19);
            this.label6.TabIndex = 23;
            this.label6.Text = "Device Connected :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(644, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 19);
            this.label5.TabIndex = 22;
            this.label5.Text = "Frequency";
            // 
            // frequencyTextBox
            // 
            this.frequencyTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.frequencyTextBox.Location = new System.Drawing.Point(750, 27);
            this.frequencyTextBox.Name = "frequencyTextBox";
            this.frequencyTextBox.Size = new System.Drawing.Size(57, 26);
            this.frequencyTextBox.TabIndex = 21;
            // 
            // messageTextBox
            // 
            this.messageTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageTextBox.Location = new System.Drawing.Point(23, 167);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.messageTextBox.Size = new System.Drawing.Size(823, 121);
            this.messageTextBox.TabIndex = 12;
            // 
            // consoleTextBox1
            // 
            this.consoleTextBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consoleTextBox1.Location = new System.Drawing.Point(23, 294);
            this.consoleTextBox1.Multiline = true;
            this.consoleTextBox1.Name = "consoleTextBox1";
            this.consoleTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.consoleTextBox1.Size = new System.Drawing.Size(823, 205);
            this.consoleTextBox1.TabIndex = 6;
            // 
            // sendStopButton
            // 
            this.sendStopButton.AutoSize = true;
            this.sendStopButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.sendStopButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.sendStopButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sendStopButton.ForeColor = System.Drawing.SystemColors.Window;
            this.sendStopButton.Location = new System.Drawing.Point(557, 128);
            this.sendStopButton.Name = "sendStopButton";
            this.sendStopButton.Size = new System.Drawing.Size(152, 35);
            this.sendStopButton.TabIndex = 10;
            this.sendStopButton.Text = "Send";
            this.sendStopButton.UseVisualStyleBackColor = false;
            this.sendStopButton.Click += new System.EventHandler(this.SendMessageButton_Click);
            // 
            // mqttTopicDropdown
            // 
            this.mqttTopicDropdown.AutoCompleteCustomSource.AddRange(new string[] {
            "UpdateMetadata",
            "Main Telemetry",
            "Power Telemetry",
            "Fault Status",
            "Warning Status",
            "Activity Status",
            "Valve Status",
            "Data Log Splunk"});
            this.mqttTopicDropdown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mqttTopicDropdown.FormattingEnabled = true;
            this.mqttTopicDropdown.Items.AddRange(new object[] {
            "Update Metadata",
            "Main Telemetry",
            "Power Telemetry",
            "Fault",
            "Warning",
            "Valve Status",
            "Activity Status",
            "Data Log Splunk",
            "Device Metadata",
            "Device Status"});
            this.mqttTopicDropdown.Location = new System.Drawing.Point(210, 90);
            this.mqttTopicDropdown.Name = "mqttTopicDropdown";
            this.mqttTopicDropdown.Size = new System.Drawing.Size(159, 26);
            this.mqttTopicDropdown.TabIndex = 18;
            this.mqttTopicDropdown.Text = "Topic";
            this.mqttTopicDropdown.SelectedIndexChanged += new System.EventHandler(this.MqttTopicDropdown_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.deviceConnectTab);
            this.tabControl1.Controls.Add(this.deviceUserLinkTab);
            this.tabControl1.Controls.Add(this.deviceProvisionTab);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(3, 11);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(873, 532);
            this.tabControl1.TabIndex = 29;
            // 
            // DeviceSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(875, 551);
            this.Controls.Add(this.tabControl1);
            this.Name = "DeviceSimulator";
            this.Text = "Device Simulator";
            this.Load += new System.EventHandler(this.DeviceSimulator_Load);
            this.deviceProvisionTab.ResumeLayout(false);
            this.deviceProvisionTab.PerformLayout();
            this.deviceUserLinkTab.ResumeLayout(false);
            this.deviceUserLinkTab.PerformLayout();
            this.deviceConnectTab.ResumeLayout(false);
            this.deviceConnectTab.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage deviceProvisionTab;
        private System.Windows.Forms.TextBox consoleTextBox3;
        private System.Windows.Forms.TextBox deviceIdTextBox;
        private System.Windows.Forms.ComboBox deviceTypeDropdown;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button ClearButton3;
        private System.Windows.Forms.Button reprovisionButton;
        private System.Windows.Forms.Label deviceCertificateExpiryLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox deviceListDropdown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button provisionButton;
        private System.Windows.Forms.Button deprovisionButton;
        private System.Windows.Forms.TabPage deviceUserLinkTab;
        private System.Windows.Forms.ComboBox deviceTypeLinkDropdown;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox provDeviceComboBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ClearButton2;
        private System.Windows.Forms.TextBox consoleTextBox2;
        private System.Windows.Forms.TextBox userPasswordTextBox;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button linkUserDeviceButton;
        private System.Windows.Forms.TabPage deviceConnectTab;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.ComboBox provDeviceListDropdown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox messageDropdown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox normalMessageCheckbox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox messageTextBox;
        private System.Windows.Forms.TextBox consoleTextBox1;
        private System.Windows.Forms.Button sendStopButton;
        private System.Windows.Forms.ComboBox mqttTopicDropdown;
        private System.Windows.Forms.TextBox timeZoneTextbox;
        private System.Windows.Forms.TextBox firmwareVersionTextbox;
        private System.Windows.Forms.TextBox softwareVersionTextbox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox hubRegionTextBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox commercialRegionTextBox;
        private System.Windows.Forms.TextBox serviceRegionTextbox;
        private System.Windows.Forms.CheckBox updateTimeCheckBox;
        public System.Windows.Forms.ComboBox environmentListDropDown;
        private System.Windows.Forms.Label lastProvisionedDevice;
        private System.Windows.Forms.CheckBox subSecondCheckBox1;
        private System.Windows.Forms.ComboBox millisecComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox frequencyTextBox;
    }
}
