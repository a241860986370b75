using System.Runtime.InteropServices;

namespace EnterpriseDT.Net.Ftp.Pro.Toolbox
{
	/// <summary>
	/// Installed on the calling STA thread so that automation calls the busy IDE rejects are
	/// retried instead of failing straight away.
	/// </summary>
	public class MessageFilter : IOleMessageFilter
	{
		[DllImport("Ole32.dll")]
		private static extern int  CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

		public static void Register()
		{
			IOleMessageFilter newFilter = new MessageFilter();
			IOleMessageFilter oldFilter = null;
			CoRegisterMessageFilter(newFilter, out oldFilter);
		}

		public static void Revoke()
		{
			IOleMessageFilter oldFilter = null;
			CoRegisterMessageFilter(null,out oldFilter);
		}

		#region IOleMessageFilter Members

		int IOleMessageFilter.HandleInComingCall( int dwCallType, 
			System.IntPtr hTaskCaller, int dwTickCount, System.IntPtr lpInterfaceInfo)
		{
			//Return the flag SERVERCALL_ISHANDLED
			return 0;
		}


		/// <summary>
		/// Only reject type 2 is retried. Any other type gets -1, which cancels the call and
		/// reaches the caller as an error.
		/// </summary>
		int IOleMessageFilter.RetryRejectedCall(System.IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
		{
			// Thread call was rejected, so try again
			if (dwRejectType == 2)
				return 99; // RETRY immediately, return within 0.1 second (may cause failures in 16-bit 
						   // systems) 
			return -1;    //this value cancels the call
		}

		int IOleMessageFilter.MessagePending(System.IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
		{
			//return the flag PENDINGMSG_WAITDEFPROCESS
			return 2;
		}

		#endregion
	}
}
