using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ssh;

/// <summary>
/// This example shows how to connect to an SFTP server using public key authentication
/// and no server validation.
/// </summary>
public class SFTP4Example : ExampleViewer.ExExampleBase
{
	///<summary>
	/// Start SFTP example
	/// </summary>
	/// <param name="serverAddress">Address of the server (or host) to connect to</param>
	/// <param name="serverPort">Port of the server to connect to</param>
	/// <param name="userName">Username to use in authentication to server</param>
	/// <param name="privateKeyFile">Filename of a file containing the private key (passphrase optional)</param>
	/// <param name="passphrase">Optional passphrase of the private key</param>
	public void Run(string serverAddress, int serverPort, string userName, string privateKeyFile, string passphrase)
	{
		// set the server details
		ftpConnection.ServerAddress = serverAddress;
		ftpConnection.ServerPort = serverPort;			
		ftpConnection.UserName = userName; 
		// No Password is set here, because this session authenticates with the private key file
		// below instead.
		ftpConnection.Protocol = FileTransferProtocol.SFTP;

		// specify that we want to use public key authentication
		ftpConnection.AuthenticationMethod = AuthenticationType.PublicKey;

		// specify a file that contains the private key to use
		ftpConnection.ClientPrivateKeyFile = privateKeyFile;
		
		// specify the passphrase for the private key (if any)
		ftpConnection.ClientPrivateKeyPassphrase = passphrase;

		// We would usually do the next only when we know who we are connecting to. 
		// However, to make this example work without extra setup we disable server validation.
		ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
		
		// connect
		PrintLine("Connecting to server " + serverAddress);
		// The host key is not checked with validation set to None, so any server answering at this
		// address and port is accepted.
		ftpConnection.Connect();

		// connected - do something
		PrintLine("Files in directory " + ftpConnection.ServerDirectory + ":");
		// ServerDirectory is read only after Connect, so it reflects the directory the server
		// places this session in.
		PrintLines(ftpConnection.GetFiles());
		
		// close the client connection
		PrintLine("Closing client");
		// Reached only when Connect and GetFiles return without throwing.
		ftpConnection.Close();
		PrintLine("Example complete");
	}
}
