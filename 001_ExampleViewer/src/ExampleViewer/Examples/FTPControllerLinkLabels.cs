/*
 * A Windows Forms example that gives an FTPController a SecureFTPConnection and hands it four
 * LinkLabels as its load, save, connect and close event sources, all set up in
 * InitializeComponent. Each connecting, connected, closing, closed and error event of the
 * connection goes to a handler that logs one line to the read-only text box through WriteLine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp.Forms;

namespace ExampleViewer.Examples
{
	/// <summary>
	/// Demonstrates use of FTPController attached to LinkLabels
	/// </summary>
	public class FTPControllerLinkLabels : System.Windows.Forms.Form
	{
		private EnterpriseDT.Net.Ftp.SecureFTPConnection ftpConnection;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private EnterpriseDT.Net.Ftp.Forms.FTPController ftpController1;
		private System.Windows.Forms.LinkLabel connectLinkLabel;
		private System.Windows.Forms.LinkLabel closeLinkLabel;
		private System.Windows.Forms.LinkLabel saveLinkLabel;
		private System.Windows.Forms.LinkLabel loadLinkLabel;

		private System.ComponentModel.IContainer components;

		public FTPControllerLinkLabels()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Disposing the container disposes every component registered in it.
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
			this.ftpConnection = new EnterpriseDT.Net.Ftp.SecureFTPConnection(this.components);
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ftpController1 = new EnterpriseDT.Net.Ftp.Forms.FTPController(this.components);
			this.closeLinkLabel = new System.Windows.Forms.LinkLabel();
			this.connectLinkLabel = new System.Windows.Forms.LinkLabel();
			this.saveLinkLabel = new System.Windows.Forms.LinkLabel();
			this.loadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// ftpConnection
			// 
			this.ftpConnection.AutoPassiveIPSubstitution = true;
			this.ftpConnection.EventsEnabled = true;
			this.ftpConnection.FileInfoParser = null;
			this.ftpConnection.ParentControl = this;
			this.ftpConnection.TransferNotifyInterval = ((long)(4096));
			this.ftpConnection.UseGuiThreadIfAvailable = true;
			this.ftpConnection.Closing += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Closing);
			this.ftpConnection.Connecting += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Connecting);
			this.ftpConnection.Connected += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Connected);
			this.ftpConnection.Error += new EnterpriseDT.Net.Ftp.FTPErrorEventHandler(this.ftpConnection_Error);
			this.ftpConnection.Closed += new EnterpriseDT.Net.Ftp.FTPConnectionEventHandler(this.ftpConnection_Closed);
			// 
			// textBox1
			// 
			this.textBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.Location = new System.Drawing.Point(8, 96);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(272, 84);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 64);
			this.label1.TabIndex = 2;
			this.label1.Text = "FTPController may be linked with any component that has a Click event.  In this e" +
				"xample, the controller is linked with LinkLabels.  Press the links to connect and" +
				" disconnect from the server.";
			// 
			// ftpController1
			// 
			this.ftpController1.CloseEventSource = this.closeLinkLabel;
			this.ftpController1.ConnectEventSource = this.connectLinkLabel;
			this.ftpController1.Connection = this.ftpConnection;
			this.ftpController1.LoadDialog.DefaultExt = "ftp";
			this.ftpController1.LoadDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController1.LoadDialog.Title = "Load FTP Server Details";
			this.ftpController1.LoadEventSource = this.loadLinkLabel;
			this.ftpController1.ParentForm = this;
			this.ftpController1.SaveDialog.DefaultExt = "ftp";
			this.ftpController1.SaveDialog.Filter = "FTP Files (*.ftp)|*.ftp|All Files (*.*)|*.*";
			this.ftpController1.SaveDialog.Title = "Save FTP Server Details";
			this.ftpController1.SaveEventSource = this.saveLinkLabel;
			// 
			// closeLinkLabel
			// 
			this.closeLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.closeLinkLabel.Location = new System.Drawing.Point(144, 80);
			this.closeLinkLabel.Name = "closeLinkLabel";
			this.closeLinkLabel.Size = new System.Drawing.Size(64, 23);
			this.closeLinkLabel.TabIndex = 4;
			this.closeLinkLabel.TabStop = true;
			this.closeLinkLabel.Text = "Disconnect";
			// 
			// connectLinkLabel
			// 
			this.connectLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.connectLinkLabel.Location = new System.Drawing.Point(88, 80);
			this.connectLinkLabel.Name = "connectLinkLabel";
			this.connectLinkLabel.Size = new System.Drawing.Size(56, 23);
			this.connectLinkLabel.TabIndex = 3;
			this.connectLinkLabel.TabStop = true;
			this.connectLinkLabel.Text = "Connect";
			// 
			// saveLinkLabel
			// 
			this.saveLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.saveLinkLabel.Location = new System.Drawing.Point(48, 80);
			this.saveLinkLabel.Name = "saveLinkLabel";
			this.saveLinkLabel.Size = new System.Drawing.Size(40, 23);
			this.saveLinkLabel.TabIndex = 6;
			this.saveLinkLabel.TabStop = true;
			this.saveLinkLabel.Text = "Save";
			// 
			// loadLinkLabel
			// 
			this.loadLinkLabel.LinkColor = System.Drawing.Color.Magenta;
			this.loadLinkLabel.Location = new System.Drawing.Point(8, 80);
			this.loadLinkLabel.Name = "loadLinkLabel";
			this.loadLinkLabel.Size = new System.Drawing.Size(40, 23);
			this.loadLinkLabel.TabIndex = 5;
			this.loadLinkLabel.TabStop = true;
			this.loadLinkLabel.Text = "Load";
			// 
			// FTPControllerLinkLabels
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 190);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.closeLinkLabel);
			this.Controls.Add(this.connectLinkLabel);
			this.Controls.Add(this.saveLinkLabel);
			this.Controls.Add(this.loadLinkLabel);
			this.Name = "FTPControllerLinkLabels";
			this.Text = "FTPController with LinkLabels";
			this.ResumeLayout(false);

		}
		#endregion

		private void ftpConnection_Connecting(object sender, EnterpriseDT.Net.Ftp.FTPConnectionEventArgs e)
		{
			WriteLine("Connecting to " + e.ServerAddress);
		}

		private void ftpConnection_Connected(object sender, EnterpriseDT.Net.Ftp.FTPConnectionEventArgs e)
		{
			// The Connected event also fires for a failed attempt, so IsConnected picks which
			// message is logged.
			if (e.IsConnected)
				WriteLine("Connected to " + e.ServerAddress);
			else
				WriteLine("Could not connect to " + e.ServerAddress);
		}

		private void ftpConnection_Closing(object sender, EnterpriseDT.Net.Ftp.FTPConnectionEventArgs e)
		{
			WriteLine("Closing connection to " + e.ServerAddress);
		}

		private void ftpConnection_Closed(object sender, EnterpriseDT.Net.Ftp.FTPConnectionEventArgs e)
		{
			WriteLine("Closed connection to " + e.ServerAddress);
		}

		private void ftpConnection_Error(object sender, EnterpriseDT.Net.Ftp.FTPErrorEventArgs e)
		{
			// Logs the exception's full type name with its message, not the whole exception.
			WriteLine("Error: " + e.Exception.GetType().FullName + ": " + e.Exception.Message);
		}

		private void WriteLine(string line)
		{
			// Appending CRLF keeps each call on its own line in the multiline box.
			textBox1.Text += line + "\r\n";
			// Text always has at least the two CRLF characters here, so the start is never
			// negative; logging an empty line into an empty box gives length 2 and start 1.
			textBox1.SelectionStart = textBox1.Text.Length - 1;
			textBox1.SelectionLength = 0;
			// Scrolls so the newest line is visible.
			textBox1.ScrollToCaret();
		}
	}
}
