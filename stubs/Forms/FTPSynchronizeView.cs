// Stand-in for the product's GUI toolkit, which no registry serves: a view comparing the local
// folder with the server folder, which synchronizes them with one click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp.Forms
{
	/// <summary>
	/// Lists each file that is on one side only, or differs in size or time, with what
	/// synchronizing does under Direction: Upload copies local files to the server, Download
	/// server files to the local folder, Both the only or newer copy over the other. A copy
	/// takes its source's time, so that the two then compare equal.
	/// </summary>
	public class FTPSynchronizeView : UserControl
	{
		private readonly ListView list = new ListView();
		private readonly Button synchronizeButton = new Button();
		private FTPConnection connection;

		public FTPSynchronizeView()
		{
			list.View = View.Details;
			list.Dock = DockStyle.Fill;
			list.Columns.Add("Name", 200);
			list.Columns.Add("Local", 150);
			list.Columns.Add("Server", 150);
			list.Columns.Add("Action", 100);
			synchronizeButton.Text = "Synchronize";
			synchronizeButton.Dock = DockStyle.Bottom;
			synchronizeButton.Click += delegate { Synchronize(); };
			Controls.Add(list);
			Controls.Add(synchronizeButton);
		}

		public TransferDirection Direction { get; set; }

		public bool FullRowSelect
		{
			get { return list.FullRowSelect; }
			set { list.FullRowSelect = value; }
		}

		public Color ListBackColor
		{
			get { return list.BackColor; }
			set { list.BackColor = value; }
		}

		public FTPConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				connection.DirectoryChanged += delegate { RefreshView(); };
			}
		}

		private void RefreshView()
		{
			list.Items.Clear();
			if (!connection.IsConnected)
				return;
			try
			{
				Dictionary<string, FTPFile> local = connection.GetLocalFileInfos().Where(f => !f.Dir).ToDictionary(f => f.Name);
				Dictionary<string, FTPFile> remote = connection.GetFileInfos().Where(f => !f.Dir).ToDictionary(f => f.Name);
				foreach (string name in local.Keys.Union(remote.Keys).OrderBy(name => name))
				{
					FTPFile l, r;
					local.TryGetValue(name, out l);
					remote.TryGetValue(name, out r);
					if (l != null && r != null && l.Size == r.Size && Math.Abs((l.LastModified - r.LastModified).TotalSeconds) < 1)
						continue;
					TransferDirection? action = Action(l, r);
					list.Items.Add(new ListViewItem(new string[] { name, Describe(l), Describe(r), action == null ? "None" : action.ToString() })
						{ Tag = new FTPFile[] { l, r } });
				}
			}
			catch (Exception ex)
			{
				connection.OnError(ex);
			}
		}

		private static string Describe(FTPFile file)
		{
			return file == null ? "" : file.Size.ToString("N0") + " B, " + file.LastModified.ToString("g");
		}

		private TransferDirection? Action(FTPFile local, FTPFile remote)
		{
			if (local != null && (Direction == TransferDirection.Upload
				|| Direction == TransferDirection.Both && (remote == null || local.LastModified > remote.LastModified)))
				return TransferDirection.Upload;
			if (remote != null && (Direction == TransferDirection.Download
				|| Direction == TransferDirection.Both && (local == null || remote.LastModified > local.LastModified)))
				return TransferDirection.Download;
			return null;
		}

		private void Synchronize()
		{
			FTPFile[][] pairs = list.Items.Cast<ListViewItem>().Select(item => (FTPFile[])item.Tag).ToArray();
			connection.Begin(delegate
			{
				foreach (FTPFile[] pair in pairs)
				{
					TransferDirection? action = Action(pair[0], pair[1]);
					if (action == TransferDirection.Upload)
					{
						connection.UploadFile(pair[0].Name, pair[0].Name);
						connection.SetLastWriteTime(pair[0].Name, pair[0].LastModified);
					}
					else if (action == TransferDirection.Download)
					{
						connection.DownloadFile(pair[1].Name, pair[1].Name);
						File.SetLastWriteTime(Path.Combine(connection.LocalDirectory, pair[1].Name), pair[1].LastModified);
						connection.OnDirectoryChanged();
					}
				}
			}, null, null);
		}
	}
}
