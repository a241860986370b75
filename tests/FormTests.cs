/*
 * Opens the viewer's example forms against the test FTP server on port 2121 and drives their
 * GUI-toolkit controls as a user would. It clicks link labels and menu items and raises key,
 * activate and label-edit events through Gui helpers. Connection work runs off the GUI thread, so
 * results are polled with Gui.WaitFor rather than read right after a click. Each transfer test
 * gets its own new local folder under the temp path. FileList pairs one FTPFileList field of a
 * form with its inner ListView, so tests can select, open, rename and wait on the names shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ftp.Forms;
using ExampleViewer.Examples;
using Xunit;

/// <summary>The forms built from the GUI toolkit, opened from the viewer and used against the test FTP server.</summary>
public class FormTests
{
	/// <summary>
	/// The example is run by the form type's name and then found among open forms. Single means
	/// only one form of that type may be open at a time. The password parameter lets a test start
	/// with a failing login.
	/// </summary>
	static T Open<T>(Viewer viewer, string password = "ftptest") where T : Form
	{
		viewer.Run(typeof(T).Name, Gui.Host, "2121", "ftptest", password);
		return Application.OpenForms.OfType<T>().Single();
	}

	[Fact]
	public void FTPControllerLinkLabelsLogsEveryConnectionEvent()
	{
		using (Viewer viewer = new Viewer())
		{
			// With a wrong password, the first connect attempt must log Connecting, Could not
			// connect and then Error, in that order.
			FTPControllerLinkLabels form = Open<FTPControllerLinkLabels>(viewer, "wrong");
			TextBox log = Gui.Field<TextBox>(form, "textBox1");
			Gui.Click(Gui.Field<LinkLabel>(form, "connectLinkLabel"));
			Gui.WaitFor(() => log.Text.Contains("Error: "));
			Assert.StartsWith("Connecting to 127.0.0.1\r\nCould not connect to 127.0.0.1\r\nError: ", log.Text);

			// The password is set on the form's connection field, and the log is cleared so the
			// second assertion compares the complete event sequence.
			Gui.Field<SecureFTPConnection>(form, "ftpConnection").Password = "ftptest";
			log.Text = "";
			Gui.Click(Gui.Field<LinkLabel>(form, "connectLinkLabel"));
			Gui.WaitFor(() => log.Text.Contains("Connected"));
			Gui.Click(Gui.Field<LinkLabel>(form, "closeLinkLabel"));
			Gui.WaitFor(() => log.Text.Contains("Closed"));
			Assert.Equal("Connecting to 127.0.0.1\r\nConnected to 127.0.0.1\r\nClosing connection to 127.0.0.1\r\nClosed connection to 127.0.0.1\r\n", log.Text);
		}
	}

	static string NewLocalFolder(params string[] files)
	{
		// A GUID folder name keeps runs apart. Each file holds "Content of " plus its name, which
		// the end of the browse test reads back.
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(dir);
		foreach (string file in files)
			File.WriteAllText(Path.Combine(dir, file), "Content of " + file);
		return dir;
	}

	[Fact]
	public void InstantFTPClientBrowsesAndTransfers()
	{
		string local = NewLocalFolder("up.txt");
		using (Viewer viewer = new Viewer())
		{
			InstantFTPClient form = Open<InstantFTPClient>(viewer);
			FileList localList = new FileList(form, "ftpLocalFileList1");
			FileList remoteList = new FileList(form, "ftpRemoteFileList1");
			// The menu follows the items' Index order, and Upload does not appear in the remote
			// list's menu.
			Assert.Equal(new[] { "Download", "Rename", "Delete", "New Folder" }, remoteList.List.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			// The local folder is set before connecting, so downloads land in the fresh temp
			// folder.
			localList.GoTo(local);
			Gui.Click(Gui.Field<LinkLabel>(form, "connectLinkLabel"));
			remoteList.WaitFor(names => names.Contains("readme.txt"));
			// After a refresh, the text box shows the list's Directory, and the server's root is
			// "/".
			Assert.Equal("/", remoteList.Control.DirectoryTextBox.Text);

			localList.Select("up.txt");
			localList.Control.MenuItemUpload.PerformClick();
			remoteList.WaitFor(names => names.Contains("up.txt"));
			remoteList.Select("readme.txt");
			remoteList.Control.MenuItemDownload.PerformClick();
			localList.WaitFor(names => names.Contains("readme.txt"));
			Assert.Equal(File.ReadAllText(Gui.Dir + "/ftp/readme.txt"), File.ReadAllText(Path.Combine(local, "readme.txt")));

			remoteList.Rename("up.txt", "renamed.txt");
			remoteList.WaitFor(names => names.Contains("renamed.txt") && !names.Contains("up.txt"));
			// New Folder picks the first name not already in the list; none exists yet, so it is
			// plain "New Folder".
			remoteList.Control.MenuItemCreateDirectory.PerformClick();
			remoteList.WaitFor(names => names.Contains("New Folder"));
			remoteList.Open("New Folder");
			// A folder that is not the root lists ".." first, so an empty folder shows only that
			// entry.
			remoteList.WaitFor(names => names.SequenceEqual(new[] { ".." }));
			Assert.Equal("/New Folder", remoteList.Control.DirectoryTextBox.Text);
			remoteList.Open("..");
			remoteList.WaitFor(names => names.Contains("renamed.txt"));
			remoteList.Select("renamed.txt", "New Folder");
			// The answer is queued before the click because Delete may show a modal prompt, which
			// would block the click until answered.
			Gui.Answer("Yes");
			remoteList.Control.MenuItemDelete.PerformClick();
			remoteList.WaitFor(names => !names.Contains("renamed.txt") && !names.Contains("New Folder"));
			// Renaming and deleting on the server must leave the local copy of up.txt unchanged.
			Assert.Equal("Content of up.txt", File.ReadAllText(Path.Combine(local, "up.txt")));

			Gui.Click(Gui.Field<LinkLabel>(form, "disconnectLinkLabel"));
			// Once disconnected, the remote list has no files to show, so it is empty and has no
			// ".." entry either.
			remoteList.WaitFor(names => names.Length == 0);
		}
	}

	[Fact]
	public void InstantFTPClientSavesAndLoadsItsSettings()
	{
		// The GUID name gives each run its own settings file under the temp path.
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ftp");
		using (Viewer viewer = new Viewer())
		{
			InstantFTPClient form = Open<InstantFTPClient>(viewer);
			FTPController controller = Gui.Field<FTPController>(form, "ftpController1");
			controller.SaveDialog.FileName = file;
			Gui.Answer("Save");
			Gui.Click(Gui.Field<LinkLabel>(form, "saveLinkLabel"));
			// The saved settings are key=value lines, and the port shows up as ServerPort=2121.
			Assert.Contains("ServerPort=2121", File.ReadAllLines(file));

			PropertyGrid editor = Gui.Field<FTPConnectionEditor>(form, "ftpConnectionEditor1");
			// The lambda waits until the grid has a selected item, climbs from it to the root and
			// searches each category's children by label. It gives null when no property has that
			// label.
			Func<string, GridItem> item = label =>
			{
				Gui.WaitFor(() => editor.SelectedGridItem != null);
				GridItem root = editor.SelectedGridItem;
				while (root.Parent != null)
					root = root.Parent;
				return root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).FirstOrDefault(i => i.Label == label);
			};
			// A null result means the editor does not show Socks Proxy Settings.
			Assert.Null(item("Socks Proxy Settings"));
			GridItem port = item("Server Port");
			// GridItem.Value has no public setter, so the entry's two-parameter SetValue is found
			// by reflection. It writes 2999 through the editor into the connection.
			port.GetType().GetMethods().Single(m => m.Name == "SetValue" && m.GetParameters().Length == 2).Invoke(port, new object[] { 2999, null });
			SecureFTPConnection connection = Gui.Field<SecureFTPConnection>(form, "ftpConnection");
			Assert.Equal(2999, connection.ServerPort);

			controller.LoadDialog.FileName = file;
			Gui.Answer("Open");
			Gui.Click(Gui.Field<LinkLabel>(form, "loadLinkLabel"));
			// Loading the file restores 2121 both in the connection and in the grid's value.
			Assert.Equal(2121, connection.ServerPort);
			Assert.Equal(2121, item("Server Port").Value);
		}
	}

	[Fact]
	public void StatusBarShowsTheConnectionAndStopsATransfer()
	{
		string local = NewLocalFolder();
		using (Viewer viewer = new Viewer())
		{
			// The full type name avoids a clash with System.Windows.Forms.StatusBar.
			ExampleViewer.Examples.StatusBar form = Open<ExampleViewer.Examples.StatusBar>(viewer);
			FTPStatusBar bar = Gui.Field<FTPStatusBar>(form, "ftpStatusBar1");
			Button button = Gui.Field<Button>(form, "button1");
			FileList remoteList = new FileList(form, "ftpRemoteFileList1");
			new FileList(form, "ftpLocalFileList1").GoTo(local);
			// Before a connection exists, the bar reads Not connected and the size label is empty.
			Assert.Equal("Not connected", bar.StatusLabel.Text);
			Assert.Equal("", bar.FileSizeLabel.Text);
			button.PerformClick();
			Gui.WaitFor(() => button.Text == "Disconnect");
			Assert.Equal("Connected to 127.0.0.1", bar.StatusLabel.Text);

			remoteList.WaitFor(names => names.Contains("large.bin"));
			remoteList.Select("large.bin");
			remoteList.Control.MenuItemDownload.PerformClick();
			// Waiting for 10% ensures that progress events have filled the speed, percentage and
			// time-left labels.
			Gui.WaitFor(() => bar.ProgressBar.Value >= 10);
			Assert.Equal("Downloading large.bin", bar.StatusLabel.Text);
			// large.bin is 4,194,304 bytes, which is 4,096 KB after N0 formatting. The comma
			// assumes a culture that groups with commas.
			Assert.Equal("4,096 KB", bar.FileSizeLabel.Text);
			Assert.Matches(@"^\d+%$", bar.PercentageLabel.Text);
			Assert.Matches(@"^[\d,]+ B/s$", bar.SpeedLabel.Text);
			Assert.Matches(@"^\d\d:\d\d:\d\d$", bar.TimeLeftLabel.Text);
			bar.StopButton.PerformClick();
			Gui.WaitFor(() => bar.StatusLabel.Text == "Stopped large.bin");
			// A partial file of 1 to 4,194,303 bytes shows the download started and was stopped
			// before the full 4 MiB arrived.
			Assert.InRange(new FileInfo(Path.Combine(local, "large.bin")).Length, 1, 4194303);

			remoteList.Select("readme.txt");
			remoteList.Control.MenuItemDownload.PerformClick();
			Gui.WaitFor(() => bar.StatusLabel.Text == "Downloaded readme.txt");
			// The same button connects and disconnects; its text says what the next click does.
			button.PerformClick();
			Gui.WaitFor(() => button.Text == "Connect");
			Assert.Equal("Closed connection to 127.0.0.1", bar.StatusLabel.Text);
		}
	}

	[Fact]
	public void SynchronizerSynchronizesBothWays()
	{
		string local = NewLocalFolder("sync-local.txt");
		using (Viewer viewer = new Viewer())
		{
			Synchronizer form = Open<Synchronizer>(viewer);
			new FileList(form, "ftpLocalFileList1").GoTo(local);
			ListView view = Gui.Controls(Gui.Field<FTPSynchronizeView>(form, "ftpSynchronizeView1")).OfType<ListView>().Single();
			// Reads the Action column, index 3, of the row with that name, or null when no row has
			// that name.
			Func<string, string> action = name => view.Items.Cast<ListViewItem>().Where(item => item.Text == name).Select(item => item.SubItems[3].Text).SingleOrDefault();
			Gui.Click(Gui.Field<LinkLabel>(form, "connectLinkLabel"));
			Gui.WaitFor(() => view.Items.Count > 0);
			// A file only in the local folder is to be uploaded, and one only on the server is to
			// be downloaded.
			Assert.Equal("Upload", action("sync-local.txt"));
			Assert.Equal("Download", action("readme.txt"));

			Button synchronize = Gui.Controls(form).OfType<Button>().Single(b => b.Text == "Synchronize");
			synchronize.PerformClick();
			// The view empties because each copy takes its source's time and size, so both sides
			// then compare equal.
			Gui.WaitFor(() => view.Items.Count == 0);
			Assert.Equal(File.ReadAllText(Path.Combine(local, "sync-local.txt")), File.ReadAllText(Gui.Dir + "/ftp/sync-local.txt"));
			Assert.Equal(File.ReadAllBytes(Gui.Dir + "/ftp/large.bin"), File.ReadAllBytes(Path.Combine(local, "large.bin")));

			File.AppendAllText(Path.Combine(local, "sync-local.txt"), ", changed");
			// Moving the local time a minute ahead makes the local copy newer, so only an upload
			// is expected.
			File.SetLastWriteTime(Path.Combine(local, "sync-local.txt"), DateTime.Now.AddMinutes(1));
			Gui.Click(Gui.Field<LinkLabel>(form, "refreshLinkLabel"));
			Gui.WaitFor(() => view.Items.Count == 1);
			Assert.Equal("Upload", action("sync-local.txt"));
			synchronize.PerformClick();
			Gui.WaitFor(() => view.Items.Count == 0);
			Assert.EndsWith(", changed", File.ReadAllText(Gui.Dir + "/ftp/sync-local.txt"));
			// Removing the uploaded file restores the server folder for the other tests.
			File.Delete(Gui.Dir + "/ftp/sync-local.txt");
		}
	}
}

/// <summary>A file list of the GUI toolkit, driven through its list and context menu.</summary>
class FileList
{
	public readonly FTPFileList Control;
	public readonly ListView List;

	public FileList(Form form, string field)
	{
		Control = Gui.Field<FTPFileList>(form, field);
		// Each file list contains exactly one ListView, which holds the shown names and the
		// context menu.
		List = Gui.Controls(Control).OfType<ListView>().Single();
	}

	public string[] Names
	{
		get { return List.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray(); }
	}

	public void WaitFor(Func<string[], bool> names)
	{
		Gui.WaitFor(() => names(Names));
	}

	public void Select(params string[] names)
	{
		// Every item is set, so names that are not given become deselected.
		foreach (ListViewItem item in List.Items)
			item.Selected = names.Contains(item.Text);
	}

	public void GoTo(string directory)
	{
		Control.DirectoryTextBox.Text = directory;
		// Enter in the text box moves the list to the typed folder off the GUI thread. The wait
		// ends once the refresh writes that same folder back.
		Gui.Raise(Control.DirectoryTextBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
		Gui.WaitFor(() => Control.DirectoryTextBox.Text == directory);
	}

	public void Open(string name)
	{
		Select(name);
		// Activation opens a folder only when exactly one item is selected and that item is a
		// folder.
		Gui.Raise(List, "OnItemActivate", EventArgs.Empty);
	}

	public void Rename(string from, string to)
	{
		Select(from);
		Control.MenuItemRename.PerformClick();
		// The edit started by Rename is finished by raising the edit event directly. The item's
		// index comes from its position among the shown names.
		Gui.Raise(List, "OnAfterLabelEdit", new LabelEditEventArgs(Array.IndexOf(Names, from), to));
	}
}
