namespace ExampleViewer	
{
	/// <summary>
	/// Allows monitoring of components's being added to the Components collection
	/// </summary>
	public delegate void ComponentAddingEventHandler(object sender,ComponentAddingEventArgs args);
}
