/*
 * Drives the example viewer's main window through the Gui helpers and checks the example list, how
 * C# and VB sources are shown, and how the license reaches both the source and the connections.
 * Each test opens a Viewer in a using block so that every form it opened is disposed afterwards,
 * and reaches controls through their private field names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExampleViewer;
using Xunit;

public class ViewerTests
{
	[Fact]
	public void ListsTheEightExamples()
	{
		using (Viewer viewer = new Viewer())
		{
			Assert.Equal(new[] { "SFTP2Example", "SFTP3Example", "SFTP4Example", "FTPControllerLinkLabels", "InstantFTPClient",
				"StatusBar", "Synchronizer", "SynchronousConnection" }, Gui.Field<ListBox>(viewer.Form, "examplesListBox").Items.Cast<string>());
		}
	}

	[Fact]
	public void ShowsTheRunMethodOfARunExampleAndTheWholeClassOfAForm()
	{
		using (Viewer viewer = new Viewer())
		{
			viewer.Select("SFTP3Example");
			Assert.StartsWith("\npublic void Run(string serverAddress", viewer.Source);
			Assert.Contains("SecureFTPConnection ftpConnection = new SecureFTPConnection();", viewer.Source);
			Assert.DoesNotContain("public class", viewer.Source);
			RichTextBox csTextBox = Gui.Field<RichTextBox>(viewer.Form, "csTextBox");
			csTextBox.Select(viewer.Source.IndexOf("new SecureFTPConnection"), 3);
			// The selection covers the first three characters of "new SecureFTPConnection", so
			// SelectionColor reports the colour given to the keyword "new".
			Assert.Equal(Color.Blue.ToArgb(), csTextBox.SelectionColor.ToArgb());

			viewer.Select("SynchronousConnection");
			Assert.StartsWith("public class SynchronousConnection", viewer.Source);
			Assert.Contains("// Windows Form Designer generated code is not shown here", viewer.Source);
			Assert.Contains("private void button1_Click", viewer.Source);
			Assert.Single(Gui.Field<TabControl>(viewer.Form, "sourceTabControl").TabPages);
		}
	}

	[Fact]
	public void ShowsAVBSourceOfTheSameNameToo()
	{
		string vbFile = Path.Combine("Examples", "SFTP2Example.vb");
		// Writes a VB file of the same name into Examples so the viewer finds it; the finally
		// block deletes it even when an assertion fails.
		File.WriteAllText(vbFile, "Public Class SFTP2Example\n   #Region \"Fields\"\n   Dim x As Integer\n   #End Region\n   Public Sub Run(ByVal serverAddress As String)\n      ' connect\n   End Sub\nEnd Class\n");
		try
		{
			using (Viewer viewer = new Viewer())
			{
				viewer.Select("SFTP2Example");
				Assert.Equal(2, Gui.Field<TabControl>(viewer.Form, "sourceTabControl").TabPages.Count);
				string vb = Gui.Field<RichTextBox>(viewer.Form, "vbTextBox").Text;
				Assert.Contains("Public Sub Run(ByVal serverAddress As String)", vb);
				// This line is not in the file written above, so the shown VB text is more than a
				// copy of it.
				Assert.Contains("Dim ftpConnection as new SecureFTPConnection", vb);
				// The Fields region becomes a one-line note that keeps its three-space indent.
				Assert.StartsWith("   ' Fields is not shown here", vb);
			}
		}
		finally
		{
			File.Delete(vbFile);
		}
	}

	[Fact]
	public void TheLicenseGoesToEveryConnectionAndIntoTheSource()
	{
		using (Viewer viewer = new Viewer())
		{
			viewer.Select("SFTP2Example");
			// The answer is registered before Press because the dialog is modal: Press returns
			// only after the dialog closes, and the timer answers it from inside the dialog's
			// message loop.
			Gui.WhenShown<LicenseForm>(form =>
			{
				form.Controls.OfType<TextBox>().First().Text = "Owner A";
				form.Controls.OfType<TextBox>().Last().Text = "Key A";
				form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
			});
			viewer.Press("License...");
			Assert.Contains("ftpConnection.LicenseOwner = \"Owner A\";", viewer.Source);
			Assert.Contains("ftpConnection.LicenseKey = \"Key A\";", viewer.Source);
			Assert.Equal("Key A", new SFTP2Example().Connection.LicenseKey);

			// The values fill the parameter boxes in order: host, port, user and password of the
			// test server.
			viewer.Run("SynchronousConnection", Gui.Host, "2121", "ftptest", "ftptest");
			Form shown = Application.OpenForms.OfType<ExampleViewer.Examples.SynchronousConnection>().Single();
			Assert.Equal("Owner A", Gui.Field<EnterpriseDT.Net.Ftp.SecureFTPConnection>(shown, "ftpConnection").LicenseOwner);

			Gui.WhenShown<LicenseForm>(form =>
			{
				form.Controls.OfType<TextBox>().First().Text = "Owner B";
				form.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
			});
			viewer.Press("License...");
			// Cancel discards "Owner B", so the stored owner stays "Owner A".
			Assert.Equal("Owner A", LicenseForm.Owner);
		}
	}
}
