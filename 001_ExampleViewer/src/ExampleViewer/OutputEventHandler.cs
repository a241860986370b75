namespace ExampleViewer
{
	///<summary>
	/// Allows monitoring of data being written by components
	/// </summary>
	public delegate void OutputEventHandler(object sender, OutputEventArgs args);
}
