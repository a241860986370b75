using EnterpriseDT.Net.Ftp;

/// <summary>
/// This example shows how to connect to an SFTP server using password authentication
/// and a public key file containing the server's public key.
/// </summary>
public class SFTP3Example : ExampleViewer.ExExampleBase
{
	///<summary>
	/// Start SFTP example
	/// </summary>
	/// <param name="serverAddress">Address of the server (or host) to connect to</param>
	/// <param name="serverPort">Port of the server to connect to</param>
	/// <param name="userName">Username to use in password authentication to server</param>
	/// <param name="password">Password (or passphrase) to use in password authentication to server</param>
	/// <param name="publicKeyFile">Filename of file containing server's public key</param>
	public void Run(string serverAddress, int serverPort, string userName, string password, string publicKeyFile)
	{
		// set the server details
		ftpConnection.ServerAddress = serverAddress;
		ftpConnection.ServerPort = serverPort;			
		ftpConnection.UserName = userName; 
		ftpConnection.Password = password;
		// The public key file set below describes the server's SFTP host key, so it applies with
		// this protocol.
		ftpConnection.Protocol = FileTransferProtocol.SFTP;

		// Specify that we are using server validation so we can
		// check the server's public key from the specified public key file.
		ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;

		// Add the server to the known hosts and specify the server's public key file
		ftpConnection.KnownHosts.AddKnownHost(serverAddress, publicKeyFile);

		// connect
		PrintLine("Connecting to server " + serverAddress);
		// AddKnownHost used the same serverAddress string that the connection uses, so the key is
		// registered under the exact name this session connects to.
		ftpConnection.Connect();

		// connected - do something
		PrintLine("Files in directory " + ftpConnection.ServerDirectory + ":");
		PrintLines(ftpConnection.GetFiles());
		
		// close the client connection
		PrintLine("Closing client");
		// Reached only when Connect and GetFiles return without throwing.
		ftpConnection.Close();
		PrintLine("Example complete");
	}
}
