/*
 * Builds a form in which one FTP connection is shared by a local file list, a remote file list and
 * a synchronize view that compares files in both directions. A controller turns clicks on six link
 * labels into connect, disconnect, load, save, refresh and stop actions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ExampleViewer.Examples
{
	public class Synchronizer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by both lists, the synchronize view and the controller, so all of them act on the
		/// same session.
		/// </summary>
		private EnterpriseDT.Net.Ftp.SecureFTPConnection ftpConnection;
		private EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList ftpLocalFileList1;
		private System.Windows.Forms.Label label1;
		private EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList ftpRemoteFileList1;
		private EnterpriseDT.Net.Ftp.Forms.FTPSynchronizeView ftpSynchronizeView1;
		/// <summary>
		/// Wired to the link labels as event sources, so this form needs no click handlers.
		/// </summary>
		private EnterpriseDT.Net.Ftp.Forms.FTPController ftpController;
		private System.Windows.Forms.LinkLabel stopLinkLabel;
		private System.Windows.Forms.LinkLabel refreshLinkLabel;
		private System.Windows.Forms.LinkLabel disconnectLinkLabel;
		private System.Windows.Forms.LinkLabel loadLinkLabel;
		private System.Windows.Forms.LinkLabel saveLinkLabel;
		private System.Windows.Forms.LinkLabel connectLinkLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Synchronizer()
		{
			// Creates and wires every field, so it must run before the form is used.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					// Also disposes the connection and controller, which were created inside this
					// container.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ftpConnection = new EnterpriseDT.Net.Ftp.SecureFTPConnection(this.components);
			this.ftpLocalFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPLocalFileList();
			this.label1 = new System.Windows.Forms.Label();
			this.ftpRemoteFileList1 = new EnterpriseDT.Net.Ftp.Forms.FTPRemoteFileList();
			this.ftpSynchronizeView1 = new EnterpriseDT.Net.Ftp.Forms.FTPSynchronizeView();
			this.ftpController = new EnterpriseDT.Net.Ftp.Forms.FTPController(this.components);
			this.stopLinkLabel = new System.Windows.Forms.LinkLabel();
			this.refreshLinkLabel = new System.Windows.Forms.LinkLabel();
			this.disconnectLinkLabel = new System.Windows.Forms.LinkLabel();
			this.loadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.saveLinkLabel = new System.Windows.Forms.LinkLabel();
			this.connectLinkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// ftpConnection
			// 
			this.ftpConnection.EventsEnabled = true;
			this.ftpConnection.ParentControl = this.ftpLocalFileList1;
			this.ftpConnection.TransferNotifyInterval = ((long)(4096));
			this.ftpConnection.UseGuiThreadIfAvailable = true;
			// 
			// ftpLocalFileList1
			// 
			this.ftpLocalFileList1.AllowDrop = true;
			this.ftpLocalFileList1.ColumnDate.Text = "Date";
			this.ftpLocalFileList1.ColumnDate.Width = 120;
			this.ftpLocalFileList1.ColumnName.Text = "Name";
			this.ftpLocalFileList1.ColumnName.Width = 135;
			this.ftpLocalFileList1.ColumnSize.Text = "Size";
			this.ftpLocalFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpLocalFileList1.Connection = this.ftpConnection;
			this.ftpLocalFileList1.Controls.Add(this.ftpLocalFileList1.DirectoryPanel);
			// 
			// ftpLocalFileList1.DirectoryButton
			// 
			this.ftpLocalFileList1.DirectoryButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.ftpLocalFileList1.DirectoryButton.Location = new System.Drawing.Point(280, 0);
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
			this.ftpLocalFileList1.DirectoryPanel.Size = new System.Drawing.Size(336, 20);
			this.ftpLocalFileList1.DirectoryPanel.TabIndex = 7;
			this.ftpLocalFileList1.DirectoryPanelVisible = true;
			// 
			// ftpLocalFileList1.DirectoryTextBox
			// 
			this.ftpLocalFileList1.DirectoryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpLocalFileList1.DirectoryTextBox.Location = new System.Drawing.Point(85, 0);
			this.ftpLocalFileList1.DirectoryTextBox.Name = "DirectoryTextBox";
			this.ftpLocalFileList1.DirectoryTextBox.Size = new System.Drawing.Size(195, 20);
			this.ftpLocalFileList1.DirectoryTextBox.TabIndex = 2;
			this.ftpLocalFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpLocalFileList1.Location = new System.Drawing.Point(8, 56);
			this.ftpLocalFileList1.MenuItemCreateDirectory.Index = 3;
			this.ftpLocalFileList1.MenuItemCreateDirectory.Text = "New Folder";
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
			this.ftpLocalFileList1.Size = new System.Drawing.Size(336, 100);
			this.ftpLocalFileList1.Sorting = System.Windows.Forms.SortOrder.None;
			this.ftpLocalFileList1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(664, 24);
			this.label1.TabIndex = 11;
			this.label1.Text = "FTPSynchronizeView lets the user compare their files with those on a server and th" +
				"en synchronize them with a single click.";
			// 
			// ftpRemoteFileList1
			// 
			this.ftpRemoteFileList1.AllowDrop = true;
			this.ftpRemoteFileList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ftpRemoteFileList1.ColumnDate.Text = "Date";
			this.ftpRemoteFileList1.ColumnDate.Width = 120;
			this.ftpRemoteFileList1.ColumnName.Text = "Name";
			this.ftpRemoteFileList1.ColumnName.Width = 127;
			this.ftpRemoteFileList1.ColumnSize.Text = "Size";
			this.ftpRemoteFileList1.ColumnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ftpRemoteFileList1.Connection = this.ftpConnection;
			this.ftpRemoteFileList1.Controls.Add(this.ftpRemoteFileList1.DirectoryPanel);
			// 
			// ftpRemoteFileList1.DirectoryLabel
			// 
			this.ftpRemoteFileList1.DirectoryLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ftpRemoteFileList1.DirectoryLabel.Location = new System.Drawing.Point(0, 0);
			this.ftpRemoteFileList1.DirectoryLabel.Name = "DirectoryLabel";
			this.ftpRemoteFileList1.DirectoryLabel.Size = new System.Drawing.Size(97, 20);
			this.ftpRemoteFileList1.DirectoryLabel.TabIndex = 0;
			this.ftpRemoteFileList1.DirectoryLabel.Text = "Remote Directory:";
			this.ftpRemoteFileList1.DirectoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ftpRemoteFileList1.DirectoryPanel
			// 
			this.ftpRemoteFileList1.DirectoryPanel.Controls.Add(this.ftpRemoteFileList1.DirectoryTextBox);
			this.ftpRemoteFileList1.DirectoryPanel.Controls.Add(this.ftpRemoteFileList1.DirectoryLabel);
			this.ftpRemoteFileList1.DirectoryPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ftpRemoteFileList1.DirectoryPanel.Location = new System.Drawing.Point(0, 0);
			this.ftpRemoteFileList1.DirectoryPanel.Name = "DirectoryPanel";
			this.ftpRemoteFileList1.DirectoryPanel.Size = new System.Drawing.Size(328, 20);
			this.ftpRemoteFileList1.DirectoryPanel.TabIndex = 7;
			this.ftpRemoteFileList1.DirectoryPanelVisible = true;
			// 
			// ftpRemoteFileList1.DirectoryTextBox
			// 
			this.ftpRemoteFileList1.DirectoryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftpRemoteFileList1.DirectoryTextBox.Location = new System.Drawing.Point(97, 0);
			this.ftpRemoteFileList1.DirectoryTextBox.Name = "DirectoryTextBox";
			this.ftpRemoteFileList1.DirectoryTextBox.Size = new System.Drawing.Size(231, 20);
			this.ftpRemoteFileList1.DirectoryTextBox.TabIndex = 2;
			this.ftpRemoteFileList1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpRemoteFileList1.Location = new System.Drawing.Point(352, 56);
			this.ftpRemoteFileList1.MenuItemCreateDirectory.Index = 3;
			this.ftpRemoteFileList1.MenuItemCreateDirectory.Text = "New Folder";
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
			this.ftpRemoteFileList1.Size = new System.Drawing.Size(328, 100);
			this.ftpRemoteFileList1.Sorting = System.Windows.Forms.SortOrder.None;
			this.ftpRemoteFileList1.TabIndex = 12;
			// 
			// ftpSynchronizeView1
			// 
			this.ftpSynchronizeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ftpSynchronizeView1.BackColor = System.Drawing.SystemColors.Control;
			this.ftpSynchronizeView1.Connection = this.ftpConnection;
			this.ftpSynchronizeView1.Direction = EnterpriseDT.Net.Ftp.TransferDirection.Both;
			this.ftpSynchronizeView1.FullRowSelect = true;
			this.ftpSynchronizeView1.ListBackColor = System.Drawing.SystemColors.Window;
			this.ftpSynchronizeView1.Location = new System.Drawing.Point(8, 168);
			this.ftpSynchronizeView1.Name = "ftpSynchronizeView1";
			this.ftpSynchronizeView1.Size = new System.Drawing.Size(672, 184);
			this.ftpSynchronizeView1.TabIndex = 0;
			// 
			// ftpController
			// 
			this.ftpController.CloseEventSource = this.disconnectLinkLabel;
			this.ftpController.ConnectEventSource = this.connectLinkLabel;
			this.ftpController.Connection = this.ftpConnection;
			this.ftpController.LoadDialog.DefaultExt = "ftp";
			this.ftpController.LoadDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController.LoadDialog.Title = "Load FTP Server Details";
			this.ftpController.LoadEventSource = this.loadLinkLabel;
			this.ftpController.ParentForm = this;
			this.ftpController.RefreshEventSource = this.refreshLinkLabel;
			this.ftpController.SaveDialog.DefaultExt = "ftp";
			this.ftpController.SaveDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController.SaveDialog.Title = "Save FTP Server Details";
			this.ftpController.SaveEventSource = this.saveLinkLabel;
			this.ftpController.StopEventSource = this.stopLinkLabel;
			// 
			// stopLinkLabel
			// 
			this.stopLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.stopLinkLabel.Location = new System.Drawing.Point(272, 32);
			this.stopLinkLabel.Name = "stopLinkLabel";
			this.stopLinkLabel.Size = new System.Drawing.Size(48, 16);
			this.stopLinkLabel.TabIndex = 18;
			this.stopLinkLabel.TabStop = true;
			this.stopLinkLabel.Text = "Stop";
			// 
			// refreshLinkLabel
			// 
			this.refreshLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.refreshLinkLabel.Location = new System.Drawing.Point(216, 32);
			this.refreshLinkLabel.Name = "refreshLinkLabel";
			this.refreshLinkLabel.Size = new System.Drawing.Size(48, 16);
			this.refreshLinkLabel.TabIndex = 17;
			this.refreshLinkLabel.TabStop = true;
			this.refreshLinkLabel.Text = "Refresh";
			// 
			// disconnectLinkLabel
			// 
			this.disconnectLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.disconnectLinkLabel.Location = new System.Drawing.Point(144, 32);
			this.disconnectLinkLabel.Name = "disconnectLinkLabel";
			this.disconnectLinkLabel.Size = new System.Drawing.Size(64, 16);
			this.disconnectLinkLabel.TabIndex = 16;
			this.disconnectLinkLabel.TabStop = true;
			this.disconnectLinkLabel.Text = "Disconnect";
			// 
			// loadLinkLabel
			// 
			this.loadLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.loadLinkLabel.Location = new System.Drawing.Point(8, 32);
			this.loadLinkLabel.Name = "loadLinkLabel";
			this.loadLinkLabel.Size = new System.Drawing.Size(40, 16);
			this.loadLinkLabel.TabIndex = 19;
			this.loadLinkLabel.TabStop = true;
			this.loadLinkLabel.Text = "Load";
			// 
			// saveLinkLabel
			// 
			this.saveLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.saveLinkLabel.Location = new System.Drawing.Point(48, 32);
			this.saveLinkLabel.Name = "saveLinkLabel";
			this.saveLinkLabel.Size = new System.Drawing.Size(40, 16);
			this.saveLinkLabel.TabIndex = 20;
			this.saveLinkLabel.TabStop = true;
			this.saveLinkLabel.Text = "Save";
			// 
			// connectLinkLabel
			// 
			this.connectLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.connectLinkLabel.Location = new System.Drawing.Point(88, 32);
			this.connectLinkLabel.Name = "connectLinkLabel";
			this.connectLinkLabel.Size = new System.Drawing.Size(56, 16);
			this.connectLinkLabel.TabIndex = 21;
			this.connectLinkLabel.TabStop = true;
			this.connectLinkLabel.Text = "Connect";
			// 
			// Synchronizer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 358);
			this.Controls.Add(this.connectLinkLabel);
			this.Controls.Add(this.saveLinkLabel);
			this.Controls.Add(this.loadLinkLabel);
			this.Controls.Add(this.stopLinkLabel);
			this.Controls.Add(this.refreshLinkLabel);
			this.Controls.Add(this.disconnectLinkLabel);
			this.Controls.Add(this.ftpSynchronizeView1);
			this.Controls.Add(this.ftpRemoteFileList1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ftpLocalFileList1);
			this.MinimumSize = new System.Drawing.Size(696, 392);
			this.Name = "Synchronizer";
			this.Text = "Synchronizer";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
