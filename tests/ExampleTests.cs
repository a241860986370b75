/*
 * Runs each example through a Viewer and checks the text it writes. Every argument is passed as a
 * string: server address, port, user, then a password or key file. The SFTP cases use port 2222
 * and the FTP case uses 2121, while 2999 stands for a port where connecting fails. Output lines
 * end in CRLF, so a listed name is matched between two line breaks, which keeps it from matching
 * inside a longer name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExampleViewer.Examples;
using Xunit;

/// <summary>Each example run from the viewer against the test servers.</summary>
public class ExampleTests
{
	[Fact]
	public void SFTP2ListsTheServerAndRefusesAnUnknownHostKey()
	{
		using (Viewer viewer = new Viewer())
		{
			string output = viewer.Run("SFTP2Example", Gui.Host, "2222", "sftptest", "sftptest", Gui.Dir + "/known_hosts");
			Assert.Contains("\r\nlarge.bin\r\n", output);
			Assert.EndsWith("Example complete\r\n", output);

			// the same host with another key of the same type
			string[] known = File.ReadAllText(Gui.Dir + "/known_hosts").Split(' ');
			byte[] key = Convert.FromBase64String(known[2]);
			// Flipping the lowest bit of the key's last byte keeps the host name and key type but
			// changes the base64 key. The example therefore offers the server only that known type
			// and then finds no entry whose key matches.
			key[key.Length - 1] ^= 1;
			// GetTempFileName creates an empty file, which the next line overwrites with the
			// single altered entry.
			string otherKnownHosts = Path.GetTempFileName();
			File.WriteAllText(otherKnownHosts, known[0] + " " + known[1] + " " + Convert.ToBase64String(key) + "\n");
			output = viewer.Run("SFTP2Example", Gui.Host, "2222", "sftptest", "sftptest", otherKnownHosts);
			Assert.Contains("Error: Renci.SshNet.Common.SshConnectionException: The host key of 127.0.0.1 is not a known one", output);
			Assert.DoesNotContain("large.bin", output);
		}
	}

	[Fact]
	public void SFTP3ChecksTheServerAgainstItsPublicKeyFile()
	{
		using (Viewer viewer = new Viewer())
		{
			// The last argument is a one-line public key file rather than a known_hosts file, so
			// the host is added from that key alone.
			string output = viewer.Run("SFTP3Example", Gui.Host, "2222", "sftptest", "sftptest", Gui.Dir + "/host_key.pub");
			Assert.Contains("\r\nreadme.txt\r\n", output);
			Assert.EndsWith("Example complete\r\n", output);
		}
	}

	[Fact]
	public void SFTP4LogsInWithAPrivateKey()
	{
		using (Viewer viewer = new Viewer())
		{
			// Here the fourth argument is the client's private key file and the fifth is its
			// passphrase, where the other cases pass a password.
			string output = viewer.Run("SFTP4Example", Gui.Host, "2222", "sftptest", Gui.Dir + "/client_key", "passphrase");
			Assert.Contains("\r\nreadme.txt\r\n", output);
			Assert.EndsWith("Example complete\r\n", output);
		}
	}

	[Fact]
	public void APortThatIsNotANumberIsRefused()
	{
		using (Viewer viewer = new Viewer())
		{
			string output = viewer.Run("SFTP4Example", Gui.Host, "22a", "sftptest", Gui.Dir + "/client_key", "passphrase");
			// The whole output is this one line, so a bad port stops the example before anything
			// else is written.
			Assert.Equal("Error: serverPort must be a number, not \"22a\"\r\n", output);
		}
	}

	[Fact]
	public void SynchronousConnectionListsTheServerOrShowsTheError()
	{
		using (Viewer viewer = new Viewer())
		{
			viewer.Run("SynchronousConnection", Gui.Host, "2121", "ftptest", "ftptest");
			SynchronousConnection form = Application.OpenForms.OfType<SynchronousConnection>().Single();
			Gui.Field<Button>(form, "button1").PerformClick();
			string text = Gui.Field<TextBox>(form, "textBox1").Text;
			Assert.Contains("Connected to 127.0.0.1\r\n", text);
			Assert.Contains("\r\nreadme.txt\r\n", text);
			Assert.EndsWith("Connection closed\r\n", text);
			// The form is disposed so that the next OpenForms lookup finds exactly one
			// SynchronousConnection; Single throws if there are two.
			form.Dispose();

			viewer.Run("SynchronousConnection", Gui.Host, "2999", "ftptest", "ftptest");
			form = Application.OpenForms.OfType<SynchronousConnection>().Single();
			Gui.Field<Button>(form, "button1").PerformClick();
			Assert.StartsWith("Error: ", Gui.Field<TextBox>(form, "textBox1").Text);
		}
	}
}
