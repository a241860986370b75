// Stand-in for the product's GUI toolkit, which no registry serves: a component that drives a
// connection from the Click events of other components.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp.Forms
{
	public class FTPController : Component
	{
		/// <summary>The settings a load or save carries, one "Name=value" line each.</summary>
		private static readonly string[] settings = { "Protocol", "ServerAddress", "ServerPort", "UserName", "Password",
			"ServerDirectory", "LocalDirectory", "AutoPassiveIPSubstitution", "Timeout", "TransferNotifyInterval" };

		public FTPController(IContainer container)
		{
			container.Add(this);
			LoadDialog = new OpenFileDialog();
			SaveDialog = new SaveFileDialog();
		}

		public FTPConnection Connection { get; set; }
		public Form ParentForm { get; set; }
		public OpenFileDialog LoadDialog { get; private set; }
		public SaveFileDialog SaveDialog { get; private set; }

		public Component ConnectEventSource
		{
			set { OnClick(value, delegate { Connection.BeginConnect(null, null); }); }
		}

		public Component CloseEventSource
		{
			set { OnClick(value, delegate { Connection.BeginClose(null, null); }); }
		}

		public Component LoadEventSource
		{
			set { OnClick(value, delegate { if (LoadDialog.ShowDialog(ParentForm) == DialogResult.OK) Load(LoadDialog.FileName); }); }
		}

		public Component SaveEventSource
		{
			set { OnClick(value, delegate { if (SaveDialog.ShowDialog(ParentForm) == DialogResult.OK) Save(SaveDialog.FileName); }); }
		}

		public Component RefreshEventSource
		{
			set { OnClick(value, delegate { Connection.OnDirectoryChanged(); }); }
		}

		public Component StopEventSource
		{
			set { OnClick(value, delegate { Connection.CancelTransfer(); }); }
		}

		/// <summary>Runs action on each click of source; a failure is raised as the connection's Error.</summary>
		private void OnClick(Component source, MethodInvoker action)
		{
			EventHandler handler = delegate
			{
				try
				{
					action();
				}
				catch (Exception ex)
				{
					Connection.OnError(ex);
				}
			};
			source.GetType().GetEvent("Click").AddEventHandler(source, handler);
		}

		private void Save(string file)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(Connection);
			using (StreamWriter writer = new StreamWriter(file))
			{
				foreach (string name in settings)
				{
					PropertyDescriptor property = properties[name];
					if (property != null)
						writer.WriteLine(name + "=" + property.Converter.ConvertToInvariantString(property.GetValue(Connection)));
				}
			}
		}

		private void Load(string file)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(Connection);
			foreach (string line in File.ReadAllLines(file))
			{
				int equals = line.IndexOf('=');
				PropertyDescriptor property = equals > 0 && Array.IndexOf(settings, line.Substring(0, equals)) >= 0
					? properties[line.Substring(0, equals)] : null;
				if (property != null)
					property.SetValue(Connection, property.Converter.ConvertFromInvariantString(line.Substring(equals + 1)));
			}
			Connection.OnDirectoryChanged();
		}
	}
}
