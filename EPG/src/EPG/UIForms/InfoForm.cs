/*
 * Lists guide figures in a two-column table: on Load it adds rows for the file, the channel and
 * programme counts, then one row per document attribute when m_XmlInfo is set. Callers fill the
 * public fields before showing the form, as Load reads them then.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EPG.UIForms
{
    /// <summary>
    /// Figures of the guide on display: its file, the number of channels and programmes and, for
    /// an XMLTV file, the attributes of the document element.
    /// </summary>
    public class InfoForm : Form
    {
        public EPG.Data.EpgDataStorage m_EpgStorage;
        public string m_FileName;
        /// <summary>
        /// Null when no XMLTV file is on display.
        /// </summary>
        public EPG.Data.XmlInfo m_XmlInfo;

        public InfoForm()
        {
            InitializeComponent();
        }

        private void InfoForm_Load(object sender, EventArgs e)
        {
            AddLine("File", m_FileName);
            AddLine("Channels", m_EpgStorage.GetTotalChannelsCount().ToString());
            AddLine("Programmes", m_EpgStorage.GetTotalEventsCount().ToString());
            if (m_XmlInfo != null)
            {
                foreach (KeyValuePair<string, string> attr in m_XmlInfo.m_DocAttrs)
                    AddLine(attr.Key, attr.Value);
            }
        }

        private void AddLine(string name, string value)
        {
            ListViewItem item = new ListViewItem(name);
            // The value fills the second column, under Value.
            item.SubItems.Add(value);
            InfoListView.Items.Add(item);
        }

        #region Windows Form Designer generated code

        private ListView InfoListView;
        private ColumnHeader NameColumnHeader;
        private ColumnHeader ValueColumnHeader;
        private Button CloseButton;

        /// <summary>
        /// Close is both accept and cancel button, so Enter or Esc ends the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.InfoListView = new ListView();
            this.NameColumnHeader = new ColumnHeader();
            this.ValueColumnHeader = new ColumnHeader();
            this.CloseButton = new Button();
            this.SuspendLayout();
            // 
            // InfoListView
            // 
            this.InfoListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.InfoListView.Columns.AddRange(new ColumnHeader[] { this.NameColumnHeader, this.ValueColumnHeader });
            this.InfoListView.FullRowSelect = true;
            this.InfoListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.InfoListView.Location = new System.Drawing.Point(12, 12);
            this.InfoListView.Name = "InfoListView";
            this.InfoListView.Size = new System.Drawing.Size(420, 200);
            this.InfoListView.TabIndex = 0;
            this.InfoListView.View = View.Details;
            // 
            // NameColumnHeader
            // 
            this.NameColumnHeader.Text = "Name";
            this.NameColumnHeader.Width = 140;
            // 
            // ValueColumnHeader
            // 
            this.ValueColumnHeader.Text = "Value";
            this.ValueColumnHeader.Width = 260;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CloseButton.DialogResult = DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(357, 222);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 25);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            // 
            // InfoForm
            // 
            this.AcceptButton = this.CloseButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(444, 259);
            this.Controls.Add(this.InfoListView);
            this.Controls.Add(this.CloseButton);
            this.MinimizeBox = false;
            this.Name = "InfoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Information";
            this.Load += new EventHandler(this.InfoForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
