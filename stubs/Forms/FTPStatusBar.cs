// Stand-in for the product's GUI toolkit, which no registry serves: a status bar showing what a
// connection does, with the progress, speed and time left of a transfer and a button to stop it.
using System;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp.Forms
{
	public class FTPStatusBar : UserControl
	{
		private FTPConnection connection;
		private DateTime started;

		public FTPStatusBar()
		{
			StatusLabel = new Label { Dock = DockStyle.Fill };
			FileSizeLabel = new Label { Dock = DockStyle.Right };
			TransferPanel = new Panel { Dock = DockStyle.Right, Width = 260 };
			SpeedLabel = new Label { Dock = DockStyle.Left };
			PercentageLabel = new Label { Dock = DockStyle.Left };
			TimeLeftLabel = new Label { Dock = DockStyle.Left };
			StopButton = new Button { Dock = DockStyle.Left, Text = "X" };
			StopButton.Click += delegate { connection.CancelTransfer(); };
			ProgressBar = new ProgressBar { Dock = DockStyle.Fill };
			Controls.AddRange(new Control[] { StatusLabel, FileSizeLabel, TransferPanel });
			TransferPanel.Controls.AddRange(new Control[] { ProgressBar, StopButton, TimeLeftLabel, PercentageLabel, SpeedLabel });
			VisibleWhenIdle = true;
		}

		public Label StatusLabel { get; private set; }
		public Label FileSizeLabel { get; private set; }
		public Panel TransferPanel { get; private set; }
		public Label SpeedLabel { get; private set; }
		public Label PercentageLabel { get; private set; }
		public Label TimeLeftLabel { get; private set; }
		public Button StopButton { get; private set; }
		public ProgressBar ProgressBar { get; private set; }
		/// <summary>False: the transfer panel is hidden while no transfer runs.</summary>
		public bool VisibleWhenIdle { get; set; }

		public FTPConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				connection.Connecting += delegate(object sender, FTPConnectionEventArgs e) { StatusLabel.Text = "Connecting to " + e.ServerAddress; };
				connection.Connected += delegate(object sender, FTPConnectionEventArgs e)
				{
					StatusLabel.Text = (e.IsConnected ? "Connected to " : "Could not connect to ") + e.ServerAddress;
				};
				connection.Closing += delegate(object sender, FTPConnectionEventArgs e) { StatusLabel.Text = "Closing connection to " + e.ServerAddress; };
				connection.Closed += delegate(object sender, FTPConnectionEventArgs e) { StatusLabel.Text = "Closed connection to " + e.ServerAddress; };
				connection.Error += delegate(object sender, FTPErrorEventArgs e) { StatusLabel.Text = "Error: " + e.Exception.Message; };
				connection.TransferStarted += delegate(object sender, FTPTransferEventArgs e)
				{
					started = DateTime.Now;
					StatusLabel.Text = (e.Direction == TransferDirection.Upload ? "Uploading " : "Downloading ") + e.RemoteFile;
					FileSizeLabel.Text = e.FileSize < 0 ? "" : (e.FileSize / 1024.0).ToString("N0") + " KB";
					TransferPanel.Visible = true;
					ShowProgress(e);
				};
				connection.BytesTransferred += delegate(object sender, FTPTransferEventArgs e) { ShowProgress(e); };
				connection.TransferComplete += delegate(object sender, FTPTransferEventArgs e)
				{
					ShowProgress(e);
					StatusLabel.Text = (e.Cancelled ? "Stopped " : e.Direction == TransferDirection.Upload ? "Uploaded " : "Downloaded ") + e.RemoteFile;
					TransferPanel.Visible = VisibleWhenIdle;
				};
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			StatusLabel.Text = connection.IsConnected ? "Connected to " + connection.ServerAddress : "Not connected";
			FileSizeLabel.Text = SpeedLabel.Text = PercentageLabel.Text = TimeLeftLabel.Text = "";
			ProgressBar.Value = 0;
			TransferPanel.Visible = VisibleWhenIdle;
		}

		private void ShowProgress(FTPTransferEventArgs e)
		{
			double seconds = (DateTime.Now - started).TotalSeconds;
			double speed = seconds > 0 ? e.BytesTransferred / seconds : 0;
			SpeedLabel.Text = speed.ToString("N0") + " B/s";
			if (e.FileSize > 0)
			{
				int percent = (int)Math.Min(100, e.BytesTransferred * 100 / e.FileSize);
				PercentageLabel.Text = percent + "%";
				ProgressBar.Value = percent;
				TimeLeftLabel.Text = speed > 0 ? TimeSpan.FromSeconds(Math.Round(Math.Max(0, e.FileSize - e.BytesTransferred) / speed)).ToString() : "";
			}
		}
	}
}
