/*
 * A dialog that shows each metadata entry as a label and a text box and, on Save, writes the
 * edited texts back into the caller's own dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DeviceProvisioningDesktopApp
{
    public partial class SettingsPopup : Form
    {
        private readonly Dictionary<string, string> deviceMetadataInfo;

        public SettingsPopup(Dictionary<string, string> deviceMetadataInfo, bool isValid)
        {
            InitializeComponent();
            this.deviceMetadataInfo = deviceMetadataInfo;
            foreach (KeyValuePair<string, string> entry in deviceMetadataInfo)
            {
                settingsTable.Controls.Add(new Label { Text = entry.Key, AutoSize = true });
                // The box is named after its key, so Save can look it up by that name.
                settingsTable.Controls.Add(new TextBox { Name = entry.Key, Text = entry.Value, Width = 160 });
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Keys are copied to a list first, because changing the dictionary while enumerating
            // it directly would throw.
            foreach (string key in deviceMetadataInfo.Keys.ToList())
            {
                deviceMetadataInfo[key] = settingsTable.Controls[key].Text;
            }
            Close();
        }
    }
}
