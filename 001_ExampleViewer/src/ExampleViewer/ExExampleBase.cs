/*
 * Gives examples a secure FTP connection, shared with the base class and given license details
 * from LicenseForm at construction.
 */
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using EnterpriseDT.Net.Ftp;

namespace ExampleViewer
{
    public class ExExampleBase: ExampleBase
    {
        protected SecureFTPConnection ftpConnection;

        protected ExExampleBase(): this(new SecureFTPConnection())
        {
        }

        /// <summary>
        /// Base and derived fields reference the same connection object.
        /// </summary>
        protected ExExampleBase(SecureFTPConnection ftpConnection): base(ftpConnection) {
            this.ftpConnection = ftpConnection;
            this.ftpConnection.LicenseKey = LicenseForm.Key;
            this.ftpConnection.LicenseOwner = LicenseForm.Owner;
        }
    }
}
