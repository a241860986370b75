// Stand-in for the product's FTP library, which no registry serves: its logger, written through
// System.Diagnostics.Trace.
using System.Diagnostics;

namespace EnterpriseDT.Util.Debug
{
	public class Logger
	{
		private readonly string name;

		private Logger(string name)
		{
			this.name = name;
		}

		public static Logger GetLogger(string name)
		{
			return new Logger(name);
		}

		public void Debug(string message)
		{
			Trace.WriteLine(message, name);
		}
	}
}
