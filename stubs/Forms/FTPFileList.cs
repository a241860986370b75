// Stand-in for the product's GUI toolkit, which no registry serves: the local and remote file
// lists, which browse a connection's local and server folders and transfer between them.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp.Forms
{
	/// <summary>
	/// A folder's files in a details list under a panel showing the folder; a context menu acts
	/// on the selected files, each action off the GUI thread, and the list refreshes whenever
	/// the connection reports a change.
	/// </summary>
	public abstract class FTPFileList : UserControl
	{
		private readonly ListView list = new ListView();
		private FTPConnection connection;

		protected FTPFileList(string directoryLabel)
		{
			ColumnName = new ColumnHeader { Text = "Name" };
			ColumnSize = new ColumnHeader { Text = "Size", TextAlign = HorizontalAlignment.Right };
			ColumnDate = new ColumnHeader { Text = "Date" };
			list.Columns.AddRange(new ColumnHeader[] { ColumnName, ColumnSize, ColumnDate });
			list.View = View.Details;
			list.Dock = DockStyle.Fill;
			list.FullRowSelect = true;
			list.LabelEdit = true;
			list.ItemActivate += delegate { Open(); };
			list.AfterLabelEdit += OnAfterLabelEdit;
			DirectoryPanel = new Panel { Dock = DockStyle.Top, Height = 20 };
			DirectoryLabel = new Label { Text = directoryLabel, Dock = DockStyle.Left, Width = 97, TextAlign = ContentAlignment.MiddleLeft };
			DirectoryTextBox = new TextBox { Dock = DockStyle.Fill };
			DirectoryTextBox.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				string directory = DirectoryTextBox.Text;
				if (e.KeyCode == Keys.Enter)
					Run(delegate { Directory = directory; });
			};
			DirectoryPanel.Controls.Add(DirectoryTextBox);
			DirectoryPanel.Controls.Add(DirectoryLabel);
			Controls.Add(list);
			Controls.Add(DirectoryPanel);
			MenuItemUpload = new MenuItem("Upload");
			MenuItemDownload = new MenuItem("Download");
			MenuItemRename = new MenuItem("Rename", delegate { if (list.SelectedItems.Count > 0) list.SelectedItems[0].BeginEdit(); });
			MenuItemDelete = new MenuItem("Delete", delegate { Delete(); });
			MenuItemCreateDirectory = new MenuItem("New Folder", delegate
			{
				string name = NewFolderName();
				Run(delegate { CreateDirectory(name); });
			});
			MenuItemCreateDirectory.Index = 3;
		}

		public ColumnHeader ColumnName { get; private set; }
		public ColumnHeader ColumnSize { get; private set; }
		public ColumnHeader ColumnDate { get; private set; }
		public Panel DirectoryPanel { get; private set; }
		public Label DirectoryLabel { get; private set; }
		public TextBox DirectoryTextBox { get; private set; }
		/// <summary>
		/// Shown in the context menu in Index order; an item whose Index is -1 is left out.
		/// </summary>
		public MenuItem MenuItemUpload { get; private set; }
		public MenuItem MenuItemDownload { get; private set; }
		public MenuItem MenuItemRename { get; private set; }
		public MenuItem MenuItemDelete { get; private set; }
		public MenuItem MenuItemCreateDirectory { get; private set; }
		public bool PromptOnDelete { get; set; }

		public bool DirectoryPanelVisible
		{
			get { return DirectoryPanel.Visible; }
			set { DirectoryPanel.Visible = value; }
		}

		public Color ListBackColor
		{
			get { return list.BackColor; }
			set { list.BackColor = value; }
		}

		public SortOrder Sorting
		{
			get { return list.Sorting; }
			set { list.Sorting = value; }
		}

		public FTPConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				connection.DirectoryChanged += delegate { RefreshList(); };
			}
		}

		protected abstract string Directory { get; set; }
		/// <summary>The folder's files, or null when there is nothing to show.</summary>
		protected abstract FTPFile[] ListFiles();
		protected abstract bool IsRoot { get; }
		protected abstract void DeleteFile(FTPFile file);
		protected abstract void Rename(string from, string to);
		protected abstract void CreateDirectory(string name);

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ContextMenu menu = new ContextMenu();
			foreach (MenuItem item in new MenuItem[] { MenuItemUpload, MenuItemDownload, MenuItemRename, MenuItemDelete, MenuItemCreateDirectory }
				.Where(item => item.Index >= 0).OrderBy(item => item.Index).ToArray())
				menu.MenuItems.Add(item);
			list.ContextMenu = menu;
			RefreshList();
		}

		private void RefreshList()
		{
			list.BeginUpdate();
			list.Items.Clear();
			try
			{
				FTPFile[] files = ListFiles();
				DirectoryTextBox.Text = files == null ? "" : Directory;
				if (files != null && !IsRoot)
					list.Items.Add(new ListViewItem("..") { Tag = new FTPFile("..", 0, DateTime.MinValue, true) });
				foreach (FTPFile file in (files ?? new FTPFile[0]).OrderBy(file => !file.Dir))
				{
					list.Items.Add(new ListViewItem(new string[] { file.Name, file.Dir ? "" : file.Size.ToString("N0"),
						file.LastModified.ToString("g") }) { Tag = file });
				}
			}
			catch (Exception ex)
			{
				connection.OnError(ex);
			}
			list.EndUpdate();
		}

		/// <summary>Runs action off the GUI thread; a failure is raised as the connection's Error.</summary>
		protected void Run(System.Threading.ThreadStart action)
		{
			connection.Begin(action, null, null);
		}

		/// <summary>The selected files (not folders).</summary>
		protected string[] SelectedFiles()
		{
			return list.SelectedItems.Cast<ListViewItem>().Select(item => (FTPFile)item.Tag)
				.Where(file => !file.Dir).Select(file => file.Name).ToArray();
		}

		private void Open()
		{
			if (list.SelectedItems.Count == 1 && ((FTPFile)list.SelectedItems[0].Tag).Dir)
			{
				string name = list.SelectedItems[0].Text;
				Run(delegate { Directory = name; });
			}
		}

		private void Delete()
		{
			FTPFile[] files = list.SelectedItems.Cast<ListViewItem>().Select(item => (FTPFile)item.Tag).Where(file => file.Name != "..").ToArray();
			if (files.Length == 0 || PromptOnDelete && MessageBox.Show(this, "Delete " + string.Join(", ", files.Select(file => file.Name)) + "?",
				"Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Run(delegate
			{
				foreach (FTPFile file in files)
					DeleteFile(file);
			});
		}

		private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			string from = list.Items[e.Item].Text;
			string to = e.Label;
			e.CancelEdit = true;
			if (!string.IsNullOrEmpty(to) && to != from && from != "..")
				Run(delegate { Rename(from, to); });
		}

		private string NewFolderName()
		{
			string name = "New Folder";
			for (int i = 2; list.Items.Cast<ListViewItem>().Any(item => item.Text == name); i++)
				name = "New Folder (" + i + ")";
			return name;
		}
	}

	/// <summary>The connection's LocalDirectory; Upload sends the selected files to the server folder.</summary>
	public class FTPLocalFileList : FTPFileList
	{
		public FTPLocalFileList() : base("Local Directory:")
		{
			DirectoryButton = new Button { Text = "Browse", Dock = DockStyle.Right, Width = 56 };
			DirectoryButton.Click += delegate
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = Directory })
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
						Directory = dialog.SelectedPath;
				}
			};
			DirectoryPanel.Controls.Add(DirectoryButton);
			MenuItemUpload.Click += delegate
			{
				string[] files = SelectedFiles();
				Run(delegate
				{
					foreach (string file in files)
						Connection.UploadFile(file, file);
				});
			};
		}

		public Button DirectoryButton { get; private set; }

		protected override string Directory
		{
			get { return Connection.LocalDirectory; }
			set { Connection.LocalDirectory = Path.GetFullPath(Path.Combine(Connection.LocalDirectory, value)); }
		}

		protected override bool IsRoot
		{
			get { return Path.GetPathRoot(Directory) == Directory; }
		}

		protected override FTPFile[] ListFiles()
		{
			return Connection.GetLocalFileInfos();
		}

		protected override void DeleteFile(FTPFile file)
		{
			string path = Path.Combine(Directory, file.Name);
			if (file.Dir)
				System.IO.Directory.Delete(path, true);
			else
				File.Delete(path);
			Connection.OnDirectoryChanged();
		}

		protected override void Rename(string from, string to)
		{
			string path = Path.Combine(Directory, from);
			if (System.IO.Directory.Exists(path))
				System.IO.Directory.Move(path, Path.Combine(Directory, to));
			else
				File.Move(path, Path.Combine(Directory, to));
			Connection.OnDirectoryChanged();
		}

		protected override void CreateDirectory(string name)
		{
			System.IO.Directory.CreateDirectory(Path.Combine(Directory, name));
			Connection.OnDirectoryChanged();
		}
	}

	/// <summary>The server folder while connected; Download brings the selected files into the local folder.</summary>
	public class FTPRemoteFileList : FTPFileList
	{
		public FTPRemoteFileList() : base("Remote Directory:")
		{
			MenuItemDownload.Click += delegate
			{
				string[] files = SelectedFiles();
				Run(delegate
				{
					foreach (string file in files)
						Connection.DownloadFile(file, file);
				});
			};
		}

		protected override string Directory
		{
			get { return Connection.ServerDirectory; }
			set { Connection.ServerDirectory = value; }
		}

		protected override bool IsRoot
		{
			get { return Directory == "/"; }
		}

		protected override FTPFile[] ListFiles()
		{
			return Connection.IsConnected ? Connection.GetFileInfos() : null;
		}

		protected override void DeleteFile(FTPFile file)
		{
			if (file.Dir)
				Connection.DeleteDirectory(file.Name);
			else
				Connection.DeleteFile(file.Name);
		}

		protected override void Rename(string from, string to)
		{
			Connection.RenameFile(from, to);
		}

		protected override void CreateDirectory(string name)
		{
			Connection.CreateDirectory(name);
		}
	}
}
