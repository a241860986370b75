/*
 * Builds a form whose FTP controls all share one SecureFTPConnection. The connection editor, local
 * and remote file lists, status bar and controller are each pointed at that connection in
 * InitializeComponent. The controller is also given the six link labels as its sources for load,
 * save, connect, disconnect, refresh and stop, so no event handlers are written here. The
 * connection and controller are created inside the components container, so Dispose releases them
 * with it.
 */
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ftp.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExampleViewer.Examples{
	/// <summary>
	/// Demonstration of how to use the GUI Toolkit to create an FTP client in minutes.
	/// The form is devoid of explicit event-handling code, so all that is left
	/// in the code-window is the constructor and the call to Dispose().
	/// This shows the full power of the high-level FTPController mechanism provided
	/// by the GUI Toolkit.
	/// </summary>
	public class InstantFTPClient : Form
	{
		/// <summary>
		/// Single connection shared by every FTP control; its ParentControl is the remote file
		/// list, and it reports transfer progress every 4096 bytes.
		/// </summary>
		private SecureFTPConnection ftpConnection;
		private EnterpriseDT.Net.Ftp.Forms.FTPController ftpController1;
		private EnterpriseDT.Net.Ftp.Forms.FTPConnectionEditor ftpConnectionEditor1;
		private EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList ftpLocalFileList1;
		private EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList ftpRemoteFileList1;
		private EnterpriseDT.Net.Ftp.Forms.FTPStatusBar ftpStatusBar1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The link labels get no handlers in this class; they are handed to the controller as
		/// event sources.
		/// </summary>
		private System.Windows.Forms.LinkLabel loadLinkLabel;
		private System.Windows.Forms.LinkLabel saveLinkLabel;
		private System.Windows.Forms.LinkLabel connectLinkLabel;
		private System.Windows.Forms.LinkLabel disconnectLinkLabel;
		private System.Windows.Forms.LinkLabel refreshLinkLabel;
		private System.Windows.Forms.LinkLabel stopLinkLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public InstantFTPClient()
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
				// Guards against Dispose running when the container was never created.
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
			this.ftpConnection = new SecureFTPConnection(this.components);
			this.ftpLocalFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList();
			this.ftpRemoteFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList();
			this.ftpController1 = new EnterpriseDT.Net.Ftp.Forms.FTPController(this.components);
			this.disconnectLinkLabel = new System.Windows.Forms.LinkLabel();
			this.connectLinkLabel = new System.Windows.Forms.LinkLabel();
			this.loadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.refreshLinkLabel = new System.Windows.Forms.LinkLabel();
			this.saveLinkLabel = new System.Windows.Forms.LinkLabel();
			this.stopLinkLabel = new System.Windows.Forms.LinkLabel();
			this.ftpConnectionEditor1 = new EnterpriseDT.Net.Ftp.Forms.FTPConnectionEditor();
			this.ftpStatusBar1 = new EnterpriseDT.Net.Ftp.Forms.FTPStatusBar();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ftpConnection
			// 
			this.ftpConnection.AutoPassiveIPSubstitution = true;
			this.ftpConnection.EventsEnabled = true;
			this.ftpConnection.FileInfoParser = null;
			this.ftpConnection.ParentControl = this.ftpRemoteFileList1;
			this.ftpConnection.TransferNotifyInterval = ((long)(4096));
			this.ftpConnection.UseGuiThreadIfAvailable = true;
			// 
			// ftpLocalFileList1
			// 
			this.ftpLocalFileList1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ftpLocalFileList1.ColumnDate.Text = "Date";
			this.ftpLocalFileList1.ColumnDate.Width = 120;
			this.ftpLocalFileList1.ColumnName.Text = "Name";
			this.ftpLocalFileList1.ColumnName.Width = 87;
			this.ftpLocalFileList1.ColumnSize.Text = "Size";
			this.ftpLocalFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpLocalFileList1.Connection = ftpConnection;
			this.ftpLocalFileList1.Controls.Add(this.ftpLocalFileList1.DirectoryPanel);
			this.ftpLocalFileList1.DirectoryButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpLocalFileList1.DirectoryButton.Location = new System.Drawing.Point(232, 0);
			this.ftpLocalFileList1.DirectoryButton.Name = "DirectoryButton";
			this.ftpLocalFileList1.DirectoryButton.Size = new System.Drawing.Size(56, 20);
			this.ftpLocalFileList1.DirectoryButton.TabIndex = 1;
			this.ftpLocalFileList1.DirectoryButton.Text = "Browse";
			this.ftpLocalFileList1.DirectoryLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpLocalFileList1.DirectoryLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpLocalFileList1.DirectoryLabel.Name = "DirectoryLabel";
			this.ftpLocalFileList1.DirectoryLabel.Size = new System.Drawing.Size(85, 20);
			this.ftpLocalFileList1.DirectoryLabel.TabIndex = 0;
			this.ftpLocalFileList1.DirectoryLabel.Text = "Local Directory:";
			this.ftpLocalFileList1.DirectoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ftpLocalFileList1.DirectoryPanel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryTextBox);
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryButton);
			this.ftpLocalFileList1.DirectoryPanel.Controls.Add(this.ftpLocalFileList1.DirectoryLabel);
			this.ftpLocalFileList1.DirectoryPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ftpLocalFileList1.DirectoryPanel.Location = new System.Drawing.Point(0, 0);
			this.ftpLocalFileList1.DirectoryPanel.Name = "DirectoryPanel";
			this.ftpLocalFileList1.DirectoryPanel.Size = new System.Drawing.Size(288, 20);
			this.ftpLocalFileList1.DirectoryPanel.TabIndex = 7;
			this.ftpLocalFileList1.DirectoryPanelVisible = true;
			this.ftpLocalFileList1.DirectoryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpLocalFileList1.DirectoryTextBox.Location = new System.Drawing.Point(85, 0);
			this.ftpLocalFileList1.DirectoryTextBox.Name = "DirectoryTextBox";
			this.ftpLocalFileList1.DirectoryTextBox.Size = new System.Drawing.Size(147, 20);
			this.ftpLocalFileList1.DirectoryTextBox.TabIndex = 2;
			this.ftpLocalFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpLocalFileList1.Location = new System.Drawing.Point(216, 56);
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
			this.ftpLocalFileList1.Size = new System.Drawing.Size(288, 100);
			this.ftpLocalFileList1.Sorting = SortOrder.None;
			this.ftpLocalFileList1.TabIndex = 1;
			// 
			// ftpRemoteFileList1
			// 
			this.ftpRemoteFileList1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.ftpRemoteFileList1.ColumnDate.Text = "Date";
			this.ftpRemoteFileList1.ColumnDate.Width = 120;
			this.ftpRemoteFileList1.ColumnName.Text = "Name";
			this.ftpRemoteFileList1.ColumnName.Width = 87;
			this.ftpRemoteFileList1.ColumnSize.Text = "Size";
			this.ftpRemoteFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpRemoteFileList1.Connection = ftpConnection;
			this.ftpRemoteFileList1.DirectoryPanelVisible = true;
			this.ftpRemoteFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpRemoteFileList1.Location = new System.Drawing.Point(216, 168);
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
			this.ftpRemoteFileList1.Size = new System.Drawing.Size(288, 120);
			this.ftpRemoteFileList1.Sorting = SortOrder.None;
			this.ftpRemoteFileList1.TabIndex = 2;
			// 
			// ftpController1
			// 
			this.ftpController1.CloseEventSource = this.disconnectLinkLabel;
			this.ftpController1.ConnectEventSource = this.connectLinkLabel;
			this.ftpController1.Connection = ftpConnection;
			this.ftpController1.LoadDialog.DefaultExt = "ftp";
			this.ftpController1.LoadDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController1.LoadDialog.Title = "Load FTP Server Details";
			this.ftpController1.LoadEventSource = this.loadLinkLabel;
			this.ftpController1.ParentForm = this;
			this.ftpController1.RefreshEventSource = this.refreshLinkLabel;
			this.ftpController1.SaveDialog.DefaultExt = "ftp";
			this.ftpController1.SaveDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController1.SaveDialog.Title = "Save FTP Server Details";
			this.ftpController1.SaveEventSource = this.saveLinkLabel;
			this.ftpController1.StopEventSource = this.stopLinkLabel;
			// 
			// disconnectLinkLabel
			// 
			this.disconnectLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.disconnectLinkLabel.Location = new System.Drawing.Point(168, 32);
			this.disconnectLinkLabel.Name = "disconnectLinkLabel";
			this.disconnectLinkLabel.Size = new System.Drawing.Size(64, 23);
			this.disconnectLinkLabel.TabIndex = 7;
			this.disconnectLinkLabel.TabStop = true;
			this.disconnectLinkLabel.Text = "Disconnect";
			// 
			// connectLinkLabel
			// 
			this.connectLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.connectLinkLabel.Location = new System.Drawing.Point(104, 32);
			this.connectLinkLabel.Name = "connectLinkLabel";
			this.connectLinkLabel.Size = new System.Drawing.Size(56, 23);
			this.connectLinkLabel.TabIndex = 6;
			this.connectLinkLabel.TabStop = true;
			this.connectLinkLabel.Text = "Connect";
			// 
			// loadLinkLabel
			// 
			this.loadLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.loadLinkLabel.Location = new System.Drawing.Point(8, 32);
			this.loadLinkLabel.Name = "loadLinkLabel";
			this.loadLinkLabel.Size = new System.Drawing.Size(40, 23);
			this.loadLinkLabel.TabIndex = 4;
			this.loadLinkLabel.TabStop = true;
			this.loadLinkLabel.Text = "Load";
			// 
			// refreshLinkLabel
			// 
			this.refreshLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.refreshLinkLabel.Location = new System.Drawing.Point(240, 32);
			this.refreshLinkLabel.Name = "refreshLinkLabel";
			this.refreshLinkLabel.Size = new System.Drawing.Size(48, 23);
			this.refreshLinkLabel.TabIndex = 8;
			this.refreshLinkLabel.TabStop = true;
			this.refreshLinkLabel.Text = "Refresh";
			// 
			// saveLinkLabel
			// 
			this.saveLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.saveLinkLabel.Location = new System.Drawing.Point(56, 32);
			this.saveLinkLabel.Name = "saveLinkLabel";
			this.saveLinkLabel.Size = new System.Drawing.Size(40, 23);
			this.saveLinkLabel.TabIndex = 5;
			this.saveLinkLabel.TabStop = true;
			this.saveLinkLabel.Text = "Save";
			// 
			// stopLinkLabel
			// 
			this.stopLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.stopLinkLabel.Location = new System.Drawing.Point(296, 32);
			this.stopLinkLabel.Name = "stopLinkLabel";
			this.stopLinkLabel.Size = new System.Drawing.Size(48, 23);
			this.stopLinkLabel.TabIndex = 9;
			this.stopLinkLabel.TabStop = true;
			this.stopLinkLabel.Text = "Stop";
			// 
			// ftpConnectionEditor1
			// 
			this.ftpConnectionEditor1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.ftpConnectionEditor1.Connection = ftpConnection;
			this.ftpConnectionEditor1.HelpBackColor = System.Drawing.SystemColors.Control;
			this.ftpConnectionEditor1.HelpForeColor = System.Drawing.SystemColors.ControlText;
			this.ftpConnectionEditor1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.ftpConnectionEditor1.Location = new System.Drawing.Point(8, 56);
			this.ftpConnectionEditor1.Name = "ftpConnectionEditor1";
			this.ftpConnectionEditor1.Size = new System.Drawing.Size(200, 232);
			this.ftpConnectionEditor1.TabIndex = 0;
			this.ftpConnectionEditor1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.ftpConnectionEditor1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.ftpConnectionEditor1.Properties = new EnterpriseDT.Net.Ftp.Forms.FTPConnectionProperties(false);
			this.ftpConnectionEditor1.Properties.AddCategory("Connection", "Connection", true);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "Protocol", "Protocol", "File transfer protocol to use.", true, 0);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "ServerAddress", "Server Address", "The domain-name or IP address of the FTP server.", true, 1);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "ServerPort", "Server Port", "Port on the server to which to connect the control-channel.", true, 2);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "UserName", "User Name", "User-name of account on the server.", true, 3);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "Password", "Password", "Password of account on the server.", true, 4);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "ServerDirectory", "Server Directory", "Current/initial working directory on server.", true, 5);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "LocalDirectory", "Local Directory", "Initial working directory on the local file-system.", true, 6);
			this.ftpConnectionEditor1.Properties.AddProperty("Connection", "SocksProxySettings", "Socks Proxy Settings", "Settings for SOCKS proxy.", true, 8);
			this.ftpConnectionEditor1.Properties.AddCategory("FTP/FTPS", "FTP/FTPS", true);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "ActivePortRange", "Active Port Range", "Specifies the range of ports to be used for data-channels in active mode.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "AutoLogin", "Auto Login", "Determines if the component will automatically log in upon connection.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "AutoPassiveIPSubstitution", "Auto Passive IP Substitution", "Ensures that data-socket connections are made to the same IP address that the control socket is connected to.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "CommandEncoding", "Command Encoding", "The character-encoding to use for FTP control commands.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "ConnectMode", "Connect Mode", "The connection-mode of data-channels.  Usually passive when FTP client is behind a firewall.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "MultiTransferCountBeforeSleep", "Multi Transfer Count Before Sleep", "Number of transfers before \"sleeping\" during multiple FTP/FTPS data transfers.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "MultiTransferSleepEnabled", "Multi Transfer Sleep Enabled", "Determines whether or not \"sleeping\" is enabled during multiple FTP/FTPS data transfers.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "MultiTransferSleepTime", "Multi Transfer Sleep Time", "Number of seconds spent \"sleeping\" during multiple FTP/FTPS data transfers.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "ParsingCulture", "Parsing Culture", "The culture for parsing file listings.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "PublicIPAddress", "Public IP Address", "IP address of the client as the server sees it.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("FTP/FTPS", "StrictReturnCodes", "Strict Return Codes", "Controls whether or not checking of return codes is strict.", true, -1);
			this.ftpConnectionEditor1.Properties.AddCategory("Transfer", "Transfer", true);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "CloseStreamsAfterTransfer", "Close Streams After Transfer", "Determines if stream-based transfer-methods should close the stream once the transfer is completed.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "DeleteOnFailure", "Delete On Failure", "Controls whether or not a file is deleted when a failure occurs while it is transferred.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "DetectTransferMode", "Detect Transfer Mode", "Determines whether the transfer mode in operations involving multiple files is automatically changed between ASCII and binary as appropriate.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "Timeout", "Timeout", "TCP timeout (in milliseconds) on the underlying sockets (0 means none).", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "TransferBufferSize", "Transfer Buffer Size", "The size of the buffers used in writing to and reading from the data sockets.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "TransferNotifyInterval", "Transfer Notify Interval", "The number of bytes transferred between each notification of the BytesTransferred event.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Transfer", "TransferType", "Transfer Type", "The type of file transfer to use, i.e. BINARY or ASCII.", true, -1);
			this.ftpConnectionEditor1.Properties.AddCategory("Version", "Version", true);
			this.ftpConnectionEditor1.Properties.AddProperty("Version", "BuildTimestamp", "Build Timestamp", "The build timestamp of the assembly.", true, -1);
			this.ftpConnectionEditor1.Properties.AddProperty("Version", "Version", "Version", "The assembly's version string.", true, -1);
			// 
			// ftpStatusBar1
			// 
			this.ftpStatusBar1.Connection = ftpConnection;
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.StatusLabel);
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.FileSizeLabel);
			this.ftpStatusBar1.Controls.Add(this.ftpStatusBar1.TransferPanel);
			this.ftpStatusBar1.FileSizeLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.FileSizeLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ftpStatusBar1.FileSizeLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpStatusBar1.FileSizeLabel.Location = new System.Drawing.Point(124, 0);
			this.ftpStatusBar1.FileSizeLabel.Name = "sizeLabel";
			this.ftpStatusBar1.FileSizeLabel.Size = new System.Drawing.Size(56, 16);
			this.ftpStatusBar1.FileSizeLabel.TabIndex = 18;
			this.ftpStatusBar1.FileSizeLabel.Text = "12 KB";
			this.ftpStatusBar1.FileSizeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.ftpStatusBar1.Location = new System.Drawing.Point(0, 294);
			this.ftpStatusBar1.Name = "ftpStatusBar1";
			this.ftpStatusBar1.PercentageLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.PercentageLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ftpStatusBar1.PercentageLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.PercentageLabel.Location = new System.Drawing.Point(66, 0);
			this.ftpStatusBar1.PercentageLabel.Name = "percentageLabel";
			this.ftpStatusBar1.PercentageLabel.Size = new System.Drawing.Size(35, 16);
			this.ftpStatusBar1.PercentageLabel.TabIndex = 21;
			this.ftpStatusBar1.PercentageLabel.Text = "28%";
			this.ftpStatusBar1.PercentageLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.ftpStatusBar1.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpStatusBar1.ProgressBar.Location = new System.Drawing.Point(177, 0);
			this.ftpStatusBar1.ProgressBar.Name = "progressBar";
			this.ftpStatusBar1.ProgressBar.Size = new System.Drawing.Size(155, 16);
			this.ftpStatusBar1.ProgressBar.TabIndex = 24;
			this.ftpStatusBar1.ProgressBar.Value = 28;
			this.ftpStatusBar1.Size = new System.Drawing.Size(512, 16);
			this.ftpStatusBar1.SpeedLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.SpeedLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ftpStatusBar1.SpeedLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.SpeedLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpStatusBar1.SpeedLabel.Name = "speedLabel";
			this.ftpStatusBar1.SpeedLabel.Size = new System.Drawing.Size(66, 16);
			this.ftpStatusBar1.SpeedLabel.TabIndex = 20;
			this.ftpStatusBar1.SpeedLabel.Text = "3,456 B/s";
			this.ftpStatusBar1.SpeedLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.ftpStatusBar1.StatusLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.StatusLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ftpStatusBar1.StatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpStatusBar1.StatusLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpStatusBar1.StatusLabel.Name = "statusLabel";
			this.ftpStatusBar1.StatusLabel.Size = new System.Drawing.Size(124, 16);
			this.ftpStatusBar1.StatusLabel.TabIndex = 19;
			this.ftpStatusBar1.StatusLabel.Text = "Downloading filename";
			this.ftpStatusBar1.StopButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.StopButton.Location = new System.Drawing.Point(160, 0);
			this.ftpStatusBar1.StopButton.Name = "stopButton";
			this.ftpStatusBar1.StopButton.Size = new System.Drawing.Size(17, 16);
			this.ftpStatusBar1.StopButton.TabIndex = 23;
			this.ftpStatusBar1.TabIndex = 3;
			this.ftpStatusBar1.TabStop = true;
			this.ftpStatusBar1.TimeLeftLabel.BackColor = System.Drawing.SystemColors.Control;
			this.ftpStatusBar1.TimeLeftLabel.BorderStyle = BorderStyle.Fixed3D;
			this.ftpStatusBar1.TimeLeftLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpStatusBar1.TimeLeftLabel.Location = new System.Drawing.Point(101, 0);
			this.ftpStatusBar1.TimeLeftLabel.Name = "timeLeftLabel";
			this.ftpStatusBar1.TimeLeftLabel.Size = new System.Drawing.Size(59, 16);
			this.ftpStatusBar1.TimeLeftLabel.TabIndex = 22;
			this.ftpStatusBar1.TimeLeftLabel.Text = "00:03:45";
			this.ftpStatusBar1.TimeLeftLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.ProgressBar);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.StopButton);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.TimeLeftLabel);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.PercentageLabel);
			this.ftpStatusBar1.TransferPanel.Controls.Add(this.ftpStatusBar1.SpeedLabel);
			this.ftpStatusBar1.TransferPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpStatusBar1.TransferPanel.Location = new System.Drawing.Point(180, 0);
			this.ftpStatusBar1.TransferPanel.Name = "transferPanel";
			this.ftpStatusBar1.TransferPanel.Size = new System.Drawing.Size(332, 16);
			this.ftpStatusBar1.TransferPanel.TabIndex = 17;
			this.ftpStatusBar1.VisibleWhenIdle = true;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(496, 24);
			this.label1.TabIndex = 10;
			this.label1.Text = "The GUI toolkit may be used to put together an FTP client application in minutes.";
			// 
			// InstantFTPClient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 310);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ftpLocalFileList1);
			this.Controls.Add(this.ftpConnectionEditor1);
			this.Controls.Add(this.stopLinkLabel);
			this.Controls.Add(this.refreshLinkLabel);
			this.Controls.Add(this.disconnectLinkLabel);
			this.Controls.Add(this.connectLinkLabel);
			this.Controls.Add(this.saveLinkLabel);
			this.Controls.Add(this.ftpStatusBar1);
			this.Controls.Add(this.ftpRemoteFileList1);
			this.Controls.Add(this.loadLinkLabel);
			this.Name = "InstantFTPClient";
			this.Text = "Instant FTP Client";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
