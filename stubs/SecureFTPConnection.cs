// Stand-in for the product's FTP library, which no registry serves: the secure connection, which
// adds SFTP through SSH.NET, with server validation against known hosts and public-key login.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using EnterpriseDT.Net.Ssh;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;

namespace EnterpriseDT.Net.Ssh
{
	public enum AuthenticationType { Password, PublicKey }
}

namespace EnterpriseDT.Net.Ftp
{
	public enum FileTransferProtocol { FTP, SFTP }

	public enum SecureFTPServerValidationType { None, Automatic }

	public class SecureFTPConnection : FTPConnection
	{
		public SecureFTPConnection()
		{
			KnownHosts = new KnownHosts();
		}

		public SecureFTPConnection(IContainer container) : base(container)
		{
			KnownHosts = new KnownHosts();
		}

		public FileTransferProtocol Protocol { get; set; }
		/// <summary>
		/// Automatic: an SFTP server is taken only when its host key is one known for
		/// ServerAddress; None: any host key is taken.
		/// </summary>
		public SecureFTPServerValidationType ServerValidation { get; set; }
		public KnownHosts KnownHosts { get; private set; }
		public AuthenticationType AuthenticationMethod { get; set; }
		public string ClientPrivateKeyFile { get; set; }
		/// <summary>Null or empty: the key has none.</summary>
		public string ClientPrivateKeyPassphrase { get; set; }

		internal override int DefaultPort
		{
			get { return Protocol == FileTransferProtocol.SFTP ? 22 : base.DefaultPort; }
		}

		internal override IFileClient CreateClient()
		{
			return Protocol == FileTransferProtocol.SFTP ? new SftpFileClient(this) : base.CreateClient();
		}
	}

	/// <summary>
	/// Host keys from OpenSSH files: a known_hosts file, or a one-line public-key file added for
	/// a host.
	/// </summary>
	public class KnownHosts
	{
		private readonly List<string[]> entries = new List<string[]>();
		private string knownHostsFile;

		public string KnownHostsFile
		{
			get { return knownHostsFile; }
			set
			{
				knownHostsFile = value;
				foreach (string line in File.ReadAllLines(value))
					Add(line);
			}
		}

		public void AddKnownHost(string host, string publicKeyFile)
		{
			Add(host + " " + File.ReadAllText(publicKeyFile));
		}

		private void Add(string line)
		{
			string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (fields.Length >= 3 && !fields[0].StartsWith("#"))
				entries.Add(fields);
		}

		/// <summary>
		/// The entries (host names, key type, key) for host as "host" or "[host]:port".
		/// </summary>
		internal List<string[]> Find(string host, int port)
		{
			return entries.FindAll(delegate(string[] entry)
			{
				string[] names = entry[0].Split(',');
				return Array.IndexOf(names, host) >= 0 || Array.IndexOf(names, "[" + host + "]:" + port) >= 0;
			});
		}
	}

	/// <summary>SFTP through SSH.NET.</summary>
	internal class SftpFileClient : IFileClient
	{
		private readonly SftpClient client;
		private readonly string host;
		private readonly bool validate;
		private bool hostKeyAccepted;

		public SftpFileClient(SecureFTPConnection connection)
		{
			host = connection.ServerAddress;
			AuthenticationMethod login;
			if (connection.AuthenticationMethod == AuthenticationType.PublicKey)
			{
				string passphrase = connection.ClientPrivateKeyPassphrase;
				login = new PrivateKeyAuthenticationMethod(connection.UserName, string.IsNullOrEmpty(passphrase)
					? new PrivateKeyFile(connection.ClientPrivateKeyFile)
					: new PrivateKeyFile(connection.ClientPrivateKeyFile, passphrase));
			}
			else
				login = new PasswordAuthenticationMethod(connection.UserName, connection.Password);
			ConnectionInfo info = new ConnectionInfo(host, connection.ServerPort, connection.UserName, login);
			if (connection.Timeout > 0)
				info.Timeout = TimeSpan.FromMilliseconds(connection.Timeout);
			validate = connection.ServerValidation == SecureFTPServerValidationType.Automatic;
			if (validate)
			{
				List<string[]> known = connection.KnownHosts.Find(host, connection.ServerPort);
				// Only the known keys' types are offered, so that a server with several host keys
				// shows the one that is known.
				foreach (string algorithm in new List<string>(info.HostKeyAlgorithms.Keys))
				{
					if (!known.Exists(delegate(string[] entry) { return entry[1] == algorithm || (entry[1] == "ssh-rsa" && algorithm.StartsWith("rsa-sha2-")); }))
						info.HostKeyAlgorithms.Remove(algorithm);
				}
				client = new SftpClient(info);
				client.HostKeyReceived += delegate(object sender, HostKeyEventArgs e)
				{
					string key = Convert.ToBase64String(e.HostKey);
					e.CanTrust = hostKeyAccepted = known.Exists(delegate(string[] entry) { return entry[2] == key; });
				};
			}
			else
				client = new SftpClient(info);
		}

		public void Connect()
		{
			try
			{
				client.Connect();
			}
			catch (SshException ex) when (validate && !hostKeyAccepted)
			{
				throw new SshConnectionException("The host key of " + host + " is not a known one", ex);
			}
		}

		public void Disconnect() { client.Dispose(); }
		public bool IsConnected { get { return client.IsConnected; } }
		public string WorkingDirectory { get { return client.WorkingDirectory; } }
		public void ChangeDirectory(string dir) { client.ChangeDirectory(dir); }
		public long Size(string remoteFile) { return client.GetAttributes(remoteFile).Size; }
		public void Upload(Stream source, string remoteFile) { client.UploadFile(source, remoteFile, true, null); }
		public void Download(string remoteFile, Stream target) { client.DownloadFile(remoteFile, target, null); }
		public void Delete(string remotePath, bool dir) { if (dir) client.DeleteDirectory(remotePath); else client.DeleteFile(remotePath); }
		public void Rename(string from, string to) { client.RenameFile(from, to); }
		public void CreateDirectory(string dir) { client.CreateDirectory(dir); }
		public void SetLastWriteTimeUtc(string remoteFile, DateTime time) { client.SetLastWriteTimeUtc(remoteFile, time); }

		public FTPFile[] List()
		{
			List<FTPFile> files = new List<FTPFile>();
			foreach (ISftpFile f in client.ListDirectory(".", null))
			{
				if (f.Name != "." && f.Name != "..")
					files.Add(new FTPFile(f.Name, f.Length, f.LastWriteTime, f.IsDirectory));
			}
			return files.ToArray();
		}
	}
}
