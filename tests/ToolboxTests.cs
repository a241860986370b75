using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class ToolboxTests
{
	/// <summary>
	/// Visual Studio is reached through COM, which Mono lacks: install and uninstall start, and
	/// each of the four editions' failure is written to standard error.
	/// </summary>
	[Theory]
	[InlineData("FTPStatusBar")]
	[InlineData("/u")]
	public void EachEditionsFailureGoesToStandardError(string arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo("mono", "EnterpriseDTNetFtpProToolbox.exe " + arguments)
		{
			UseShellExecute = false,
			RedirectStandardError = true
		};
		using (Process toolbox = Process.Start(start))
		{
			string errors = toolbox.StandardError.ReadToEnd();
			toolbox.WaitForExit();
			Assert.Equal(0, toolbox.ExitCode);
			Assert.Equal(4, Regex.Matches(errors, "^System.NotImplementedException: Unmanaged activation is not supported$", RegexOptions.Multiline).Count);
		}
	}
}
