/*
 * Wraps an FTP connection for example code, setting a timeout when constructed and closing the
 * connection in Dispose. Examples report progress through protected print helpers that raise
 * OutputWritten once per line, so a viewer subscribed to the event receives each message in order.
 */
using System;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using EnterpriseDT.Net.Ftp;

namespace ExampleViewer
{
    public class ExampleBase
    {
        public event OutputEventHandler OutputWritten;

        private FTPConnection ftpConnection;

        protected ExampleBase(FTPConnection ftpConnection) {
            this.ftpConnection = ftpConnection;
            ftpConnection.Timeout = 30000; // 30 seconds
        }

        public void Dispose()
        {
            // Close is tried only on a live connection, and any exception is swallowed so a failed
            // close does not escape Dispose.
            if (ftpConnection.IsConnected)
            {
                try
                {
                    ftpConnection.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public FTPConnection Connection
        {
            get { return ftpConnection; }
            set { ftpConnection = value; }
        }

        protected void Print() {
            PrintLine("");
        }

        protected void PrintLine(string message)
        {
            // With no subscribers, the message is silently dropped.
            if (OutputWritten != null)
                OutputWritten(this, new OutputEventArgs(message));
        }

        protected void PrintLines(string[] messages)
        {
            if (OutputWritten != null)
                foreach (string message in messages)
                    OutputWritten(this, new OutputEventArgs(message));
        }
    }
}
