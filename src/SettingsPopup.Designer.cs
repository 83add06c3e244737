namespace DeviceProvisioningDesktopApp
{
    partial class SettingsPopup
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
            this.settingsTable = new System.Windows.Forms.TableLayoutPanel();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // settingsTable
            // 
            this.settingsTable.AutoSize = true;
            this.settingsTable.ColumnCount = 2;
            this.settingsTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsTable.Name = "settingsTable";
            this.settingsTable.Padding = new System.Windows.Forms.Padding(10);
            // 
            // saveButton
            // 
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(360, 32);
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // SettingsPopup
            // 
            this.ClientSize = new System.Drawing.Size(360, 230);
            this.Controls.Add(this.settingsTable);
            this.Controls.Add(this.saveButton);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SettingsPopup";
            this.Text = "Device Metadata";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel settingsTable;
        private System.Windows.Forms.Button saveButton;
    }
}
