using System;

namespace ExampleViewer
{
	/// <summary>
	/// One line of output written by an example
	/// </summary>
	public class OutputEventArgs : EventArgs
	{
		private string text;

		public OutputEventArgs(string text)
		{
			this.text = text;
		}

		public string Text
		{
			get { return text; }
		}
	}
}
