// Stand-in for the product's GUI toolkit, which no registry serves: a property grid showing the
// connection's properties that FTPConnectionProperties lists, under their display names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace EnterpriseDT.Net.Ftp.Forms
{
	public class FTPConnectionEditor : PropertyGrid
	{
		private FTPConnection connection;

		public FTPConnectionEditor()
		{
			Properties = new FTPConnectionProperties(false);
			PropertySort = PropertySort.Categorized;
		}

		public FTPConnectionProperties Properties { get; set; }

		public FTPConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				connection.DirectoryChanged += delegate { ShowConnection(); };
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			ShowConnection();
		}

		private void ShowConnection()
		{
			SelectedObject = new ConnectionView(connection, Properties);
		}

		/// <summary>
		/// The connection as the grid sees it: only the listed properties, which read and write
		/// the connection.
		/// </summary>
		private class ConnectionView : CustomTypeDescriptor
		{
			private readonly FTPConnection connection;
			private readonly FTPConnectionProperties properties;

			public ConnectionView(FTPConnection connection, FTPConnectionProperties properties)
			{
				this.connection = connection;
				this.properties = properties;
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return properties.Describe(connection);
			}

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				return GetProperties();
			}

			public override object GetPropertyOwner(PropertyDescriptor pd)
			{
				return this;
			}
		}
	}

	public class FTPConnectionProperties
	{
		private readonly Dictionary<string, string> categories = new Dictionary<string, string>();
		private readonly List<string[]> properties = new List<string[]>();
		private readonly List<int> orders = new List<int>();

		/// <summary>
		/// The stand-in has no default set of properties: callers add every category and property.
		/// </summary>
		public FTPConnectionProperties(bool addDefaults)
		{
		}

		public void AddCategory(string name, string displayName, bool visible)
		{
			if (visible)
				categories[name] = displayName;
		}

		/// <summary>Order -1 puts the property after those with an order.</summary>
		public void AddProperty(string category, string name, string displayName, string description, bool visible, int order)
		{
			if (visible)
			{
				properties.Add(new string[] { category, name, displayName, description });
				orders.Add(order < 0 ? int.MaxValue : order);
			}
		}

		/// <summary>
		/// The listed properties that component has, in order, each bound to component; those of a
		/// category not added are left out.
		/// </summary>
		internal PropertyDescriptorCollection Describe(object component)
		{
			PropertyDescriptorCollection all = TypeDescriptor.GetProperties(component);
			List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
			foreach (int i in Enumerable.Range(0, properties.Count).OrderBy(i => orders[i]))
			{
				string[] p = properties[i];
				PropertyDescriptor property = all[p[1]];
				if (property != null && categories.ContainsKey(p[0]))
					shown.Add(new ListedProperty(component, property, categories[p[0]], p[2], p[3]));
			}
			return new PropertyDescriptorCollection(shown.ToArray());
		}
	}

	/// <summary>A property of one component, under a listed category, display name and description.</summary>
	internal class ListedProperty : PropertyDescriptor
	{
		private readonly object component;
		private readonly PropertyDescriptor property;

		public ListedProperty(object component, PropertyDescriptor property, string category, string displayName, string description)
			: base(property.Name, new Attribute[] { new CategoryAttribute(category), new DisplayNameAttribute(displayName), new DescriptionAttribute(description) })
		{
			this.component = component;
			this.property = property;
		}

		public override Type ComponentType { get { return property.ComponentType; } }
		public override bool IsReadOnly { get { return property.IsReadOnly; } }
		public override Type PropertyType { get { return property.PropertyType; } }
		public override bool CanResetValue(object ignored) { return property.CanResetValue(component); }
		public override void ResetValue(object ignored) { property.ResetValue(component); }
		public override bool ShouldSerializeValue(object ignored) { return property.ShouldSerializeValue(component); }
		public override object GetValue(object ignored) { return property.GetValue(component); }
		public override void SetValue(object ignored, object value) { property.SetValue(component, value); }
	}
}
