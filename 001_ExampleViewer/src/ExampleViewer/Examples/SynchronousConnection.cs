/*
 * A form whose button connects, lists the remote directory and closes, one step after another
 * inside the click handler, so the form cannot respond until all of it ends. Each step is written
 * to a read-only text box through WriteLine. Any exception is caught and shown with its type name
 * and message, and the connection is closed if it is still open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ftp.Forms;

namespace ExampleViewer.Examples
{
	public class SynchronousConnection : System.Windows.Forms.Form
	{
		private EnterpriseDT.Net.Ftp.SecureFTPConnection ftpConnection;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public SynchronousConnection()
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
			this.ftpConnection = new EnterpriseDT.Net.Ftp.SecureFTPConnection(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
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
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(104, 88);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Get Listing";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBox1
			// 
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.Location = new System.Drawing.Point(8, 120);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(272, 136);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 72);
			this.label1.TabIndex = 2;
			this.label1.Text = "This example connects to the server and get a directory listing.  Notice that the" +
				" form is unresponsive while the FTP operation is in progress.  This can be fixed" +
				" by using asynchronous methods.";
			// 
			// SynchronousConnection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Name = "SynchronousConnection";
			this.Text = "Synchronous Connection";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The button stays disabled for the whole run. It is enabled again at the end because
			// the catch block handles every exception.
			button1.Enabled = false;
			try 
			{
				ftpConnection.Connect();
				// If Connect returns without connecting, nothing is written and no error is shown.
				if (ftpConnection.IsConnected)
				{
					WriteLine("Connected to " + ftpConnection.ServerAddress);
					foreach (FTPFile file in ftpConnection.GetFileInfos())
						WriteLine(file.Name);
					ftpConnection.Close();
					WriteLine("Connection closed");
				}
			}
			catch (Exception ex)
			{
				WriteLine("Error: " + ex.GetType().FullName + ": " + ex.Message);
				// Close is called only when still connected, so a failed Connect does not lead to
				// closing a session that never opened.
				if (ftpConnection.IsConnected)
					ftpConnection.Close();
			}
			button1.Enabled = true;
		}

		private void WriteLine(string line)
		{
			textBox1.Text += line + "\r\n";
			// Moving the caret near the end and scrolling keeps the newest line in view. For
			// example, text "ab\r\n" has length 4, so the caret goes to 3. The text is never empty
			// here, since each call appends at least "\r\n".
			textBox1.SelectionStart = textBox1.Text.Length - 1;
			textBox1.SelectionLength = 0;
			textBox1.ScrollToCaret();
		}
	}

}
