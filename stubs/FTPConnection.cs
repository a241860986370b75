// Stand-in for the product's FTP library, which no registry serves: the connection component,
// its events and file information. FTP is handed on to FluentFTP; SecureFTPConnection adds SFTP.
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
	public delegate void FTPConnectionEventHandler(object sender, FTPConnectionEventArgs e);
	public delegate void FTPErrorEventHandler(object sender, FTPErrorEventArgs e);
	public delegate void FTPTransferEventHandler(object sender, FTPTransferEventArgs e);

	public enum TransferDirection { Upload, Download, Both }

	public class FTPConnectionEventArgs : EventArgs
	{
		public FTPConnectionEventArgs(string serverAddress, bool isConnected)
		{
			ServerAddress = serverAddress;
			IsConnected = isConnected;
		}

		public string ServerAddress { get; private set; }
		public bool IsConnected { get; private set; }
	}

	public class FTPErrorEventArgs : EventArgs
	{
		public FTPErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}

	/// <summary>
	/// A transfer that starts, has moved BytesTransferred bytes, or has ended (Cancelled when
	/// stopped by CancelTransfer). FileSize is -1 when the server does not tell it.
	/// </summary>
	public class FTPTransferEventArgs : EventArgs
	{
		public FTPTransferEventArgs(string remoteFile, TransferDirection direction, long fileSize, long bytesTransferred, bool cancelled)
		{
			RemoteFile = remoteFile;
			Direction = direction;
			FileSize = fileSize;
			BytesTransferred = bytesTransferred;
			Cancelled = cancelled;
		}

		public string RemoteFile { get; private set; }
		public TransferDirection Direction { get; private set; }
		public long FileSize { get; private set; }
		public long BytesTransferred { get; private set; }
		public bool Cancelled { get; private set; }
	}

	public class FTPFile
	{
		public FTPFile(string name, long size, DateTime lastModified, bool dir)
		{
			Name = name;
			Size = size;
			LastModified = lastModified;
			Dir = dir;
		}

		public string Name { get; private set; }
		public long Size { get; private set; }
		/// <summary>Local time.</summary>
		public DateTime LastModified { get; private set; }
		public bool Dir { get; private set; }
	}

	/// <summary>
	/// What one protocol's client does for the connection; paths are relative to the server's
	/// working folder unless absolute.
	/// </summary>
	internal interface IFileClient
	{
		void Connect();
		void Disconnect();
		bool IsConnected { get; }
		string WorkingDirectory { get; }
		void ChangeDirectory(string dir);
		FTPFile[] List();
		long Size(string remoteFile);
		void Upload(Stream source, string remoteFile);
		void Download(string remoteFile, Stream target);
		void Delete(string remotePath, bool dir);
		void Rename(string from, string to);
		void CreateDirectory(string dir);
		void SetLastWriteTimeUtc(string remoteFile, DateTime time);
	}

	/// <summary>
	/// A connection to one server. Operations run one at a time; events are raised on
	/// ParentControl's thread when UseGuiThreadIfAvailable is set and the control has a handle.
	/// </summary>
	public class FTPConnection : Component
	{
		private readonly object sync = new object();
		private IFileClient client;
		private int serverPort;
		private string serverDirectory;
		private string localDirectory;
		private volatile bool cancelled;
		private readonly object queueSync = new object();
		private Task queue = Task.FromResult(0);

		public FTPConnection()
		{
			EventsEnabled = true;
			AutoPassiveIPSubstitution = true;
			TransferNotifyInterval = 4096;
		}

		public FTPConnection(IContainer container) : this()
		{
			container.Add(this);
		}

		public event FTPConnectionEventHandler Connecting;
		public event FTPConnectionEventHandler Connected;
		public event FTPConnectionEventHandler Closing;
		public event FTPConnectionEventHandler Closed;
		public event FTPErrorEventHandler Error;
		public event FTPTransferEventHandler TransferStarted;
		public event FTPTransferEventHandler BytesTransferred;
		public event FTPTransferEventHandler TransferComplete;
		/// <summary>The server or local folder, or what either holds, has changed.</summary>
		public event EventHandler DirectoryChanged;

		public string ServerAddress { get; set; }

		public int ServerPort
		{
			get { return serverPort != 0 ? serverPort : DefaultPort; }
			set { serverPort = value; }
		}

		internal virtual int DefaultPort
		{
			get { return 21; }
		}

		public string UserName { get; set; }
		public string Password { get; set; }

		/// <summary>
		/// While connected, the server's working folder, and setting it changes folder; otherwise
		/// the folder to change to after login.
		/// </summary>
		public string ServerDirectory
		{
			get { return serverDirectory; }
			set
			{
				lock (sync)
				{
					if (client == null)
					{
						serverDirectory = value;
						return;
					}
					client.ChangeDirectory(value);
					serverDirectory = client.WorkingDirectory;
				}
				OnDirectoryChanged();
			}
		}

		public string LocalDirectory
		{
			get { return localDirectory ?? Directory.GetCurrentDirectory(); }
			set
			{
				localDirectory = value;
				OnDirectoryChanged();
			}
		}

		/// <summary>Milliseconds; 0 keeps the client's own timeouts.</summary>
		public int Timeout { get; set; }
		public bool IsConnected
		{
			get { IFileClient c = client; return c != null && c.IsConnected; }
		}
		/// <summary>
		/// In this stub both licence values are only stored and nothing reads them, so any owner
		/// and key are accepted, unlike the library it imitates, which checks the licence.
		/// </summary>
		public string LicenseOwner { get; set; }
		public string LicenseKey { get; set; }
		public bool AutoPassiveIPSubstitution { get; set; }
		public bool EventsEnabled { get; set; }
		/// <summary>Null: the FTP client's own listing parser.</summary>
		public FtpConfig.CustomParser FileInfoParser { get; set; }
		public Control ParentControl { get; set; }
		public bool UseGuiThreadIfAvailable { get; set; }
		public long TransferNotifyInterval { get; set; }

		public void Connect()
		{
			lock (sync)
			{
				Raise(Connecting, new FTPConnectionEventArgs(ServerAddress, false));
				IFileClient c = CreateClient();
				try
				{
					c.Connect();
					if (!string.IsNullOrEmpty(serverDirectory))
						c.ChangeDirectory(serverDirectory);
					serverDirectory = c.WorkingDirectory;
				}
				catch (Exception)
				{
					Raise(Connected, new FTPConnectionEventArgs(ServerAddress, false));
					throw;
				}
				client = c;
				Raise(Connected, new FTPConnectionEventArgs(ServerAddress, true));
			}
			OnDirectoryChanged();
		}

		internal virtual IFileClient CreateClient()
		{
			return new FtpFileClient(this);
		}

		public void Close()
		{
			lock (sync)
			{
				if (client == null)
					return;
				Raise(Closing, new FTPConnectionEventArgs(ServerAddress, true));
				try
				{
					client.Disconnect();
				}
				finally
				{
					client = null;
					Raise(Closed, new FTPConnectionEventArgs(ServerAddress, false));
				}
			}
			OnDirectoryChanged();
		}

		public IAsyncResult BeginConnect(AsyncCallback callback, object state)
		{
			return Begin(Connect, callback, state);
		}

		public IAsyncResult BeginClose(AsyncCallback callback, object state)
		{
			return Begin(Close, callback, state);
		}

		/// <summary>
		/// Runs work off the calling thread, after the work begun before it; a failure is raised
		/// as Error.
		/// </summary>
		internal IAsyncResult Begin(ThreadStart work, AsyncCallback callback, object state)
		{
			lock (queueSync)
			{
				Task task = queue.ContinueWith(delegate(Task previous, object s)
				{
					try
					{
						work();
					}
					catch (Exception ex)
					{
						OnError(ex);
					}
				}, state);
				if (callback != null)
					task.ContinueWith(delegate(Task done) { callback(done); });
				return queue = task;
			}
		}

		public string[] GetFiles()
		{
			return Array.ConvertAll(GetFileInfos(), delegate(FTPFile f) { return f.Name; });
		}

		public FTPFile[] GetFileInfos()
		{
			lock (sync)
				return Client.List();
		}

		internal FTPFile[] GetLocalFileInfos()
		{
			DirectoryInfo dir = new DirectoryInfo(LocalDirectory);
			if (!dir.Exists)
				return new FTPFile[0];
			return Array.ConvertAll(dir.GetFileSystemInfos(), delegate(FileSystemInfo f)
			{
				FileInfo file = f as FileInfo;
				return new FTPFile(f.Name, file == null ? 0 : file.Length, f.LastWriteTime, file == null);
			});
		}

		/// <summary>localPath is taken relative to LocalDirectory.</summary>
		public void UploadFile(string localPath, string remoteFile)
		{
			Transfer(TransferDirection.Upload, localPath, remoteFile);
		}

		public void DownloadFile(string localPath, string remoteFile)
		{
			Transfer(TransferDirection.Download, localPath, remoteFile);
		}

		private void Transfer(TransferDirection direction, string localPath, string remoteFile)
		{
			lock (sync)
			{
				IFileClient c = Client;
				bool upload = direction == TransferDirection.Upload;
				localPath = Path.Combine(LocalDirectory, localPath);
				long size = upload ? new FileInfo(localPath).Length : c.Size(remoteFile);
				long moved = 0;
				cancelled = false;
				Raise(TransferStarted, new FTPTransferEventArgs(remoteFile, direction, size, 0, false));
				try
				{
					using (ProgressStream stream = new ProgressStream(localPath, upload))
					{
						long next = TransferNotifyInterval;
						stream.Moved = delegate(int count)
						{
							if (cancelled)
								throw new OperationCanceledException();
							moved += count;
							if (moved >= next)
							{
								next = moved + TransferNotifyInterval;
								Raise(BytesTransferred, new FTPTransferEventArgs(remoteFile, direction, size, moved, false));
							}
						};
						if (upload)
							c.Upload(stream, remoteFile);
						else
							c.Download(remoteFile, stream);
					}
				}
				catch (Exception) when (cancelled)
				{
				}
				finally
				{
					Raise(TransferComplete, new FTPTransferEventArgs(remoteFile, direction, size, moved, cancelled));
				}
			}
			OnDirectoryChanged();
		}

		/// <summary>Stops the transfer in progress, which then ends as cancelled.</summary>
		public void CancelTransfer()
		{
			cancelled = true;
		}

		public void DeleteFile(string remoteFile)
		{
			Change(delegate(IFileClient c) { c.Delete(remoteFile, false); });
		}

		public void DeleteDirectory(string remoteDirectory)
		{
			Change(delegate(IFileClient c) { c.Delete(remoteDirectory, true); });
		}

		public void RenameFile(string from, string to)
		{
			Change(delegate(IFileClient c) { c.Rename(from, to); });
		}

		public void CreateDirectory(string remoteDirectory)
		{
			Change(delegate(IFileClient c) { c.CreateDirectory(remoteDirectory); });
		}

		public void SetLastWriteTime(string remoteFile, DateTime time)
		{
			Change(delegate(IFileClient c) { c.SetLastWriteTimeUtc(remoteFile, time.ToUniversalTime()); });
		}

		private void Change(Action<IFileClient> change)
		{
			lock (sync)
				change(Client);
			OnDirectoryChanged();
		}

		private IFileClient Client
		{
			get
			{
				if (client == null)
					throw new InvalidOperationException("Not connected to " + ServerAddress);
				return client;
			}
		}

		internal void OnDirectoryChanged()
		{
			Raise(DirectoryChanged, EventArgs.Empty);
		}

		internal void OnError(Exception ex)
		{
			Raise(Error, new FTPErrorEventArgs(ex));
		}

		private void Raise(Delegate handler, EventArgs e)
		{
			if (handler == null || !EventsEnabled)
				return;
			Control control = ParentControl;
			if (UseGuiThreadIfAvailable && control != null && control.IsHandleCreated && control.InvokeRequired)
				control.BeginInvoke(handler, this, e);
			else
				handler.DynamicInvoke(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			IFileClient c = client;
			client = null;
			if (disposing && c != null)
			{
				try
				{
					c.Disconnect();
				}
				catch (Exception)
				{
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>The local file of a transfer, reporting every block read or written.</summary>
		private class ProgressStream : FileStream
		{
			public Action<int> Moved;

			public ProgressStream(string path, bool read)
				: base(path, read ? FileMode.Open : FileMode.Create, read ? FileAccess.Read : FileAccess.Write)
			{
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int read = base.Read(buffer, offset, count);
				Moved(read);
				return read;
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				Moved(count);
				base.Write(buffer, offset, count);
			}
		}
	}

	/// <summary>FTP through FluentFTP.</summary>
	internal class FtpFileClient : IFileClient
	{
		private readonly FtpClient client;

		public FtpFileClient(FTPConnection connection)
		{
			client = new FtpClient(connection.ServerAddress, connection.UserName, connection.Password, connection.ServerPort);
			FtpConfig config = client.Config;
			if (connection.Timeout > 0)
				config.ConnectTimeout = config.ReadTimeout = config.DataConnectionConnectTimeout = config.DataConnectionReadTimeout = connection.Timeout;
			config.DataConnectionType = connection.AutoPassiveIPSubstitution ? FtpDataConnectionType.PASVEX : FtpDataConnectionType.AutoPassive;
			config.ListingCustomParser = connection.FileInfoParser;
			config.TimeConversion = FtpDate.UTC;
			// The user goes up with "..", which the server resolves within the account's folder.
			config.SanitizeTraversal = false;
		}

		public void Connect() { client.Connect(); }
		public void Disconnect() { client.Dispose(); }
		public bool IsConnected { get { return client.IsConnected; } }
		public string WorkingDirectory { get { return client.GetWorkingDirectory(); } }
		public void ChangeDirectory(string dir) { client.SetWorkingDirectory(dir); }
		public long Size(string remoteFile) { return client.GetFileSize(remoteFile); }
		public void Delete(string remotePath, bool dir) { if (dir) client.DeleteDirectory(remotePath); else client.DeleteFile(remotePath); }
		public void Rename(string from, string to) { client.Rename(from, to); }
		public void CreateDirectory(string dir) { client.CreateDirectory(dir); }
		public void SetLastWriteTimeUtc(string remoteFile, DateTime time) { client.SetModifiedTime(remoteFile, time); }

		public FTPFile[] List()
		{
			return Array.ConvertAll(client.GetListing(), delegate(FtpListItem f)
			{
				return new FTPFile(f.Name, f.Size, DateTime.SpecifyKind(f.Modified, DateTimeKind.Utc).ToLocalTime(), f.Type == FtpObjectType.Directory);
			});
		}

		public void Upload(Stream source, string remoteFile)
		{
			if (client.UploadStream(source, remoteFile, FtpRemoteExists.Overwrite, false, null) == FtpStatus.Failed)
				throw new IOException("Could not upload " + remoteFile);
		}

		public void Download(string remoteFile, Stream target)
		{
			if (!client.DownloadStream(target, remoteFile, 0, null, 0))
				throw new IOException("Could not download " + remoteFile);
		}
	}
}
