/*
 * A form that connects one FTP session to a local file list, a remote file list and a status bar,
 * so that all three show the same session. The button opens or closes the session without waiting
 * for it to finish. The button caption changes only when the connection raises its Connected or
 * Closed event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ftp.Forms;

namespace ExampleViewer.Examples
{
	public class StatusBar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList ftpRemoteFileList1;
		/// <summary>
		/// The three list and status controls all share this connection. It is created with the
		/// components container, so disposing the form also disposes it.
		/// </summary>
		private EnterpriseDT.Net.Ftp.SecureFTPConnection ftpConnection;
		private EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList ftpLocalFileList1;
		private EnterpriseDT.Net.Ftp.Forms.FTPStatusBar ftpStatusBar1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public StatusBar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.ftpRemoteFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList();
			this.ftpConnection = new EnterpriseDT.Net.Ftp.SecureFTPConnection(this.components);
			this.ftpLocalFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList();
			this.ftpStatusBar1 = new EnterpriseDT.Net.Ftp.Forms.FTPStatusBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(10, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(406, 48);
			this.label1.TabIndex = 4;
			this.label1.Text = "FTPStatusBar provides rich feedback about the current FTP operation, including pr" +
				"ogress during transfers.  Press Connect and transfer a file to see the progress " +
				"bar.";
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(172, 56);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "Connect";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ftpRemoteFileList1
			// 
			this.ftpRemoteFileList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ftpRemoteFileList1.ColumnDate.Text = "Date";
			this.ftpRemoteFileList1.ColumnDate.Width = 120;
			this.ftpRemoteFileList1.ColumnName.Text = "Name";
			this.ftpRemoteFileList1.ColumnName.Width = 208;
			this.ftpRemoteFileList1.ColumnSize.Text = "Size";
			this.ftpRemoteFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpRemoteFileList1.Connection = this.ftpConnection;
			this.ftpRemoteFileList1.DirectoryPanelVisible = true;
			this.ftpRemoteFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpRemoteFileList1.Location = new System.Drawing.Point(8, 216);
			this.ftpRemoteFileList1.MenuItemDelete.Index = 2;
			this.ftpRemoteFileList1.MenuItemDelete.Text = "Delete";
			this.ftpRemoteFileList1.MenuItemDownload.Index = 0;
			this.ftpRemoteFileList1.MenuItemDownload.Text = "Download";
			this.ftpRemoteFileList1.MenuItemRename.Index = 1;
			this.ftpRemoteFileList1.MenuItemRename.Text = "Rename";
			this.ftpRemoteFileList1.MenuItemUpload.Index = -1;
			this.ftpRemoteFileList1.MenuItemUpload.Text = "Upload";
			this.ftpRemoteFileList1.Name = "ftpRemoteFileList1";
			this.ftpRemoteFileList1.PromptOnDelete = true;
			this.ftpRemoteFileList1.Size = new System.Drawing.Size(409, 120);
			this.ftpRemoteFileList1.Sorting = System.Windows.Forms.SortOrder.None;
			this.ftpRemoteFileList1.TabIndex = 5;
			// 
			// ftpConnection
			// 
			this.ftpConnection.AutoPassiveIPSubstitution = true;
			this.ftpConnection.EventsEnabled = true;
			this.ftpConnection.FileInfoParser = null;
			this.ftpConnection.ParentControl = this.ftpRemoteFileList1;
			this.ftpConnection.TransferNotifyInterval = ((long)(4096));
			this.ftpConnection.UseGuiThreadIfAvailable = true;
			this.ftpConnection.Connected += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Connected);
			this.ftpConnection.Closed += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Closed);
			// 
			// ftpLocalFileList1
			// 
			this.ftpLocalFileList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ftpLocalFileList1.ColumnDate.Text = "Date";
			this.ftpLocalFileList1.ColumnDate.Width = 120;
			this.ftpLocalFileList1.ColumnName.Text = "Name";
			this.ftpLocalFileList1.ColumnName.Width = 208;
			this.ftpLocalFileList1.ColumnSize.Text = "Size";
			this.ftpLocalFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpLocalFileList1.Connection = this.ftpConnection;
			this.ftpLocalFileList1.Controls.Add(this.ftpLocalFileList1.DirectoryPanel);
			// 
			// ftpLocalFileList1.DirectoryButton
			// 
			this.ftpLocalFileList1.DirectoryButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpLocalFileList1.DirectoryButton.Location = new System.Drawing.Point(353, 0);
			this.ftpLocalFileList1.DirectoryButton.Name = "DirectoryButton";
			this.ftpLocalFileList1.DirectoryButton.Size = new System.Drawing.Size(56, 20);
			this.ftpLocalFileList1.DirectoryButton.TabIndex = 1;
			this.ftpLocalFileList1.DirectoryButton.Text = "Browse";
			// 
			// ftpLocalFileList1.DirectoryLabel
			// 
			this.ftpLocalFileList1.DirectoryLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpLocalFileList1.DirectoryLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpLocalFileList1.DirectoryLabel.Name = "DirectoryLabel";
			this.ftpLocalFileList1.DirectoryLabel.Size = new System.Drawing.Size(85, 20);
			this.ftpLocalFileList1.DirectoryLabel.TabIndex = 0;
			this.ftpLocalFileList1.DirectoryLabel.Text = "Local Directory:";
			this.ftpLocalFileList1.DirectoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ftpLocalFileList1.DirectoryPanel
			// 
			this.ftpLocalFileList1.DirectoryPanel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryTextBox);
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryButton);
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryLabel);
			this.ftpLocalFileList1.DirectoryPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ftpLocalFileList1.DirectoryPanel.Location = new System.Drawing.Point(0, 0);
			this.ftpLocalFileList1.DirectoryPanel.Name = "DirectoryPanel";
			this.ftpLocalFileList1.DirectoryPanel.Size = new System.Drawing.Size(409, 20);
			this.ftpLocalFileList1.DirectoryPanel.TabIndex = 7;
			this.ftpLocalFileList1.DirectoryPanelVisible = true;
			// 
			// ftpLocalFileList1.DirectoryTextBox
			// 
			this.ftpLocalFileList1.DirectoryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpLocalFileList1.DirectoryTextBox.Location = new System.Drawing.Point(85, 0);
			this.ftpLocalFileList1.DirectoryTextBox.Name = "DirectoryTextBox";
			this.ftpLocalFileList1.DirectoryTextBox.Size = new System.Drawing.Size(268, 20);
			this.ftpLocalFileList1.DirectoryTextBox.TabIndex = 2;
			this.ftpLocalFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpLocalFileList1.Location = new System.Drawing.Point(8, 88);
			this.ftpLocalFileList1.MenuItemDelete.Index = 2;
			this.ftpLocalFileList1.MenuItemDelete.Text = "Delete";
			this.ftpLocalFileList1.MenuItemDownload.Index = -1;
			this.ftpLocalFileList1.MenuItemDownload.Text = "Download";
			this.ftpLocalFileList1.MenuItemRename.Index = 1;
			this.ftpLocalFileList1.MenuItemRename.Text = "Rename";
			this.ftpLocalFileList1.MenuItemUpload.Index = 0;
			this.ftpLocalFileList1.MenuItemUpload.Text = "Upload";
			this.ftpLocalFileList1.Name = "ftpLocalFileList1";
			this.ftpLocalFileList1.PromptOnDelete = true;
			this.ftpLocalFileList1.Size = new System.Drawing.Size(409, 120);
			this.ftpLocalFileList1.Sorting = System.Windows.Forms.SortOrder.None;
			this.ftpLocalFileList1.TabIndex = 6;
			// 
			// ftpStatusBar1
			// 
			this.ftpStatusBar1.Connection = this.ftpConnection;
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.StatusLabel);
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.FileSizeLabel);
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.TransferPanel);
			// 
			// ftpStatusBar1.FileSizeLabel
			// 
			this.ftpStatusBar1.FileSizeLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.FileSizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ftpStatusBar1.FileSizeLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpStatusBar1.FileSizeLabel.Location = new System.Drawing.Point(108, 0);
			this.ftpStatusBar1.FileSizeLabel.Name = "sizeLabel";
			this.ftpStatusBar1.FileSizeLabel.Size = new System.Drawing.Size(56, 16);
			this.ftpStatusBar1.FileSizeLabel.TabIndex = 18;
			this.ftpStatusBar1.FileSizeLabel.Text = "12 KB";
			this.ftpStatusBar1.FileSizeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.ftpStatusBar1.Location = new System.Drawing.Point(0, 342);
			this.ftpStatusBar1.Name = "ftpStatusBar1";
			// 
			// ftpStatusBar1.PercentageLabel
			// 
			this.ftpStatusBar1.PercentageLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.PercentageLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ftpStatusBar1.PercentageLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.PercentageLabel.Location = new System.Drawing.Point(66, 0);
			this.ftpStatusBar1.PercentageLabel.Name = "percentageLabel";
			this.ftpStatusBar1.PercentageLabel.Size = new System.Drawing.Size(35, 16);
			this.ftpStatusBar1.PercentageLabel.TabIndex = 21;
			this.ftpStatusBar1.PercentageLabel.Text = "28%";
			this.ftpStatusBar1.PercentageLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ftpStatusBar1.ProgressBar
			// 
			this.ftpStatusBar1.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpStatusBar1.ProgressBar.Location = new System.Drawing.Point(177, 0);
			this.ftpStatusBar1.ProgressBar.Name = "progressBar";
			this.ftpStatusBar1.ProgressBar.Size = new System.Drawing.Size(83, 16);
			this.ftpStatusBar1.ProgressBar.TabIndex = 24;
			this.ftpStatusBar1.ProgressBar.Value = 28;
			this.ftpStatusBar1.Size = new System.Drawing.Size(424, 16);
			// 
			// ftpStatusBar1.SpeedLabel
			// 
			this.ftpStatusBar1.SpeedLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.SpeedLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ftpStatusBar1.SpeedLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.SpeedLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpStatusBar1.SpeedLabel.Name = "speedLabel";
			this.ftpStatusBar1.SpeedLabel.Size = new System.Drawing.Size(66, 16);
			this.ftpStatusBar1.SpeedLabel.TabIndex = 20;
			this.ftpStatusBar1.SpeedLabel.Text = "3,456 B/s";
			this.ftpStatusBar1.SpeedLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ftpStatusBar1.StatusLabel
			// 
			this.ftpStatusBar1.StatusLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.StatusLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ftpStatusBar1.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpStatusBar1.StatusLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpStatusBar1.StatusLabel.Name = "statusLabel";
			this.ftpStatusBar1.StatusLabel.Size = new System.Drawing.Size(108, 16);
			this.ftpStatusBar1.StatusLabel.TabIndex = 19;
			this.ftpStatusBar1.StatusLabel.Text = "Downloading filename";
			// 
			// ftpStatusBar1.StopButton
			// 
			this.ftpStatusBar1.StopButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.StopButton.Location = new System.Drawing.Point(160, 0);
			this.ftpStatusBar1.StopButton.Name = "stopButton";
			this.ftpStatusBar1.StopButton.Size = new System.Drawing.Size(17, 16);
			this.ftpStatusBar1.StopButton.TabIndex = 23;
			this.ftpStatusBar1.TabIndex = 0;
			this.ftpStatusBar1.TabStop = true;
			// 
			// ftpStatusBar1.TimeLeftLabel
			// 
			this.ftpStatusBar1.TimeLeftLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.TimeLeftLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ftpStatusBar1.TimeLeftLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.TimeLeftLabel.Location = new System.Drawing.Point(101, 0);
			this.ftpStatusBar1.TimeLeftLabel.Name = "timeLeftLabel";
			this.ftpStatusBar1.TimeLeftLabel.Size = new System.Drawing.Size(59, 16);
			this.ftpStatusBar1.TimeLeftLabel.TabIndex = 22;
			this.ftpStatusBar1.TimeLeftLabel.Text = "00:03:45";
			this.ftpStatusBar1.TimeLeftLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ftpStatusBar1.TransferPanel
			// 
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.ProgressBar);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.StopButton);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.TimeLeftLabel);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.PercentageLabel);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.SpeedLabel);
			this.ftpStatusBar1.TransferPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpStatusBar1.TransferPanel.Location = new System.Drawing.Point(164, 0);
			this.ftpStatusBar1.TransferPanel.Name = "transferPanel";
			this.ftpStatusBar1.TransferPanel.Size = new System.Drawing.Size(260, 16);
			this.ftpStatusBar1.TransferPanel.TabIndex = 17;
			this.ftpStatusBar1.VisibleWhenIdle = true;
			// 
			// StatusBar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 358);
			this.Controls.Add(this.ftpStatusBar1);
			this.Controls.Add(this.ftpLocalFileList1);
			this.Controls.Add(this.ftpRemoteFileList1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Name = "StatusBar";
			this.Text = "Using FTPLocalFileList";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The IsConnected check decides which way the button acts. Neither Begin call waits
			// for its result, so the caption is not changed here.
			if (!ftpConnection.IsConnected)
				ftpConnection.BeginConnect(null, null);
			else
				ftpConnection.BeginClose(null, null);

		}

		/// <summary>
		/// "Disconnect" appears only once the connection reports it is open, not when the button is
		/// clicked.
		/// </summary>
		private void ftpConnection_Connected(object sender, FTPConnectionEventArgs e)
		{
			button1.Text = "Disconnect";
		}

		private void ftpConnection_Closed(object sender, FTPConnectionEventArgs e)
		{
			button1.Text = "Connect";
		}
	}

}
