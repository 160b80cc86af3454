/*
 * Modal dialog that edits an EpgFormSettings object. Load copies its three bar flags and three
 * style ids into the controls, and OK copies them back and closes with DialogResult.OK. Settings
 * must be assigned before the form is shown, because Load reads it at once. Each style box lists
 * the presets from RParams.EnumPresets in id order. The list and magazine boxes share the list
 * presets; the grid box has presets of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using EPG.UI;

namespace EPG.UIForms
{
    /// <summary>
    /// Which bars the guide window shows and which style preset each view uses. The values are
    /// written back to Settings only when the dialog is closed with OK.
    /// </summary>
    public class EpgSettingsForm : Form
    {
        public EpgFormSettings Settings;

        /// <summary>
        /// A preset as shown in a style box: its caption, and its id for the settings.
        /// </summary>
        private class PresetItem
        {
            /// <summary>
            /// ID is what goes back into Settings; Caption is only what the box shows.
            /// </summary>
            public string ID;
            public string Caption;

            public PresetItem(string id, string caption)
            {
                ID = id;
                Caption = caption;
            }

            /// <summary>
            /// ComboBox shows each item through ToString, so the caption is what appears in the
            /// box.
            /// </summary>
            public override string ToString()
            {
                return Caption;
            }
        }

        public EpgSettingsForm()
        {
            InitializeComponent();
        }

        private void EpgSettingsForm_Load(object sender, EventArgs e)
        {
            ShowMainMenuCheckBox.Checked = Settings.m_bShowMainMenu;
            ShowToolbarCheckBox.Checked = Settings.m_bShowToolbar;
            ShowStatusBarCheckBox.Checked = Settings.m_bShowStatusBar;

            StringDictionary gridPresets = new StringDictionary();
            StringDictionary listPresets = new StringDictionary();
            // EnumPresets fills both dictionaries with preset id as key and caption as value,
            // which is how FillStyleBox reads them.
            RParams.EnumPresets(gridPresets, listPresets);
            FillStyleBox(ListStyleComboBox, listPresets, Settings.m_ListStyle);
            FillStyleBox(MagazineStyleComboBox, listPresets, Settings.m_MagazineStyle);
            FillStyleBox(GridStyleComboBox, gridPresets, Settings.m_GridStyle);
        }

        private static void FillStyleBox(ComboBox box, StringDictionary presets, string currentID)
        {
            box.Items.Clear();
            List<string> ids = new List<string>();
            foreach (string id in presets.Keys)
                ids.Add(id);
            // Items appear in id order, not caption order.
            ids.Sort();
            foreach (string id in ids)
            {
                int idx = box.Items.Add(new PresetItem(id, presets[id]));
                // Dictionary keys are unique, so at most one item matches and gets selected.
                if (id == currentID)
                    box.SelectedIndex = idx;
            }
            // A style whose preset is no longer in the files stays chosen under its id.
            if (box.SelectedIndex < 0)
                box.SelectedIndex = box.Items.Add(new PresetItem(currentID, currentID));
        }

        /// <summary>
        /// The casts rely on each box having a selected item. FillStyleBox selects one in every
        /// box, and DropDownList boxes cannot be cleared by the user.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            Settings.m_bShowMainMenu = ShowMainMenuCheckBox.Checked;
            Settings.m_bShowToolbar = ShowToolbarCheckBox.Checked;
            Settings.m_bShowStatusBar = ShowStatusBarCheckBox.Checked;
            Settings.m_ListStyle = ((PresetItem)ListStyleComboBox.SelectedItem).ID;
            Settings.m_MagazineStyle = ((PresetItem)MagazineStyleComboBox.SelectedItem).ID;
            Settings.m_GridStyle = ((PresetItem)GridStyleComboBox.SelectedItem).ID;
            // Setting DialogResult closes a dialog shown with ShowDialog. OkButton has no
            // DialogResult of its own, so the values are copied before the form closes.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private CheckBox ShowMainMenuCheckBox;
        private CheckBox ShowToolbarCheckBox;
        private CheckBox ShowStatusBarCheckBox;
        private Label ListStyleLabel;
        private Label MagazineStyleLabel;
        private Label GridStyleLabel;
        private ComboBox ListStyleComboBox;
        private ComboBox MagazineStyleComboBox;
        private ComboBox GridStyleComboBox;
        private Button OkButton;
        private Button CancelButton1;

        /// <summary>
        /// Designer layout. CancelButton1's DialogResult.Cancel closes the form without touching
        /// Settings, and AcceptButton makes Enter run OkButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.ShowMainMenuCheckBox = new CheckBox();
            this.ShowToolbarCheckBox = new CheckBox();
            this.ShowStatusBarCheckBox = new CheckBox();
            this.ListStyleLabel = new Label();
            this.MagazineStyleLabel = new Label();
            this.GridStyleLabel = new Label();
            this.ListStyleComboBox = new ComboBox();
            this.MagazineStyleComboBox = new ComboBox();
            this.GridStyleComboBox = new ComboBox();
            this.OkButton = new Button();
            this.CancelButton1 = new Button();
            this.SuspendLayout();
            // 
            // ShowMainMenuCheckBox
            // 
            this.ShowMainMenuCheckBox.Location = new System.Drawing.Point(12, 12);
            this.ShowMainMenuCheckBox.Name = "ShowMainMenuCheckBox";
            this.ShowMainMenuCheckBox.Size = new System.Drawing.Size(300, 22);
            this.ShowMainMenuCheckBox.TabIndex = 0;
            this.ShowMainMenuCheckBox.Text = "Show main menu";
            // 
            // ShowToolbarCheckBox
            // 
            this.ShowToolbarCheckBox.Location = new System.Drawing.Point(12, 38);
            this.ShowToolbarCheckBox.Name = "ShowToolbarCheckBox";
            this.ShowToolbarCheckBox.Size = new System.Drawing.Size(300, 22);
            this.ShowToolbarCheckBox.TabIndex = 1;
            this.ShowToolbarCheckBox.Text = "Show toolbar";
            // 
            // ShowStatusBarCheckBox
            // 
            this.ShowStatusBarCheckBox.Location = new System.Drawing.Point(12, 64);
            this.ShowStatusBarCheckBox.Name = "ShowStatusBarCheckBox";
            this.ShowStatusBarCheckBox.Size = new System.Drawing.Size(300, 22);
            this.ShowStatusBarCheckBox.TabIndex = 2;
            this.ShowStatusBarCheckBox.Text = "Show status bar";
            // 
            // ListStyleLabel
            // 
            this.ListStyleLabel.Location = new System.Drawing.Point(12, 103);
            this.ListStyleLabel.Name = "ListStyleLabel";
            this.ListStyleLabel.Size = new System.Drawing.Size(110, 20);
            this.ListStyleLabel.Text = "List style";
            // 
            // ListStyleComboBox
            // 
            this.ListStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ListStyleComboBox.Location = new System.Drawing.Point(128, 100);
            this.ListStyleComboBox.Name = "ListStyleComboBox";
            this.ListStyleComboBox.Size = new System.Drawing.Size(184, 21);
            this.ListStyleComboBox.TabIndex = 3;
            // 
            // MagazineStyleLabel
            // 
            this.MagazineStyleLabel.Location = new System.Drawing.Point(12, 133);
            this.MagazineStyleLabel.Name = "MagazineStyleLabel";
            this.MagazineStyleLabel.Size = new System.Drawing.Size(110, 20);
            this.MagazineStyleLabel.Text = "Magazine style";
            // 
            // MagazineStyleComboBox
            // 
            this.MagazineStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MagazineStyleComboBox.Location = new System.Drawing.Point(128, 130);
            this.MagazineStyleComboBox.Name = "MagazineStyleComboBox";
            this.MagazineStyleComboBox.Size = new System.Drawing.Size(184, 21);
            this.MagazineStyleComboBox.TabIndex = 4;
            // 
            // GridStyleLabel
            // 
            this.GridStyleLabel.Location = new System.Drawing.Point(12, 163);
            this.GridStyleLabel.Name = "GridStyleLabel";
            this.GridStyleLabel.Size = new System.Drawing.Size(110, 20);
            this.GridStyleLabel.Text = "Grid style";
            // 
            // GridStyleComboBox
            // 
            this.GridStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GridStyleComboBox.Location = new System.Drawing.Point(128, 160);
            this.GridStyleComboBox.Name = "GridStyleComboBox";
            this.GridStyleComboBox.Size = new System.Drawing.Size(184, 21);
            this.GridStyleComboBox.TabIndex = 5;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(156, 200);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 25);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "OK";
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Location = new System.Drawing.Point(237, 200);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(75, 25);
            this.CancelButton1.TabIndex = 7;
            this.CancelButton1.Text = "Cancel";
            // 
            // EpgSettingsForm
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(324, 237);
            this.Controls.Add(this.ShowMainMenuCheckBox);
            this.Controls.Add(this.ShowToolbarCheckBox);
            this.Controls.Add(this.ShowStatusBarCheckBox);
            this.Controls.Add(this.ListStyleLabel);
            this.Controls.Add(this.ListStyleComboBox);
            this.Controls.Add(this.MagazineStyleLabel);
            this.Controls.Add(this.MagazineStyleComboBox);
            this.Controls.Add(this.GridStyleLabel);
            this.Controls.Add(this.GridStyleComboBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelButton1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EpgSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new EventHandler(this.EpgSettingsForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
