/*
 * Builds the viewer window in code and uses reflection to find the example classes in its own
 * assembly, which fill the list. On each selection it shows the example's source and builds one
 * label and text box per parameter. Run turns the entered texts into arguments. It then either
 * invokes the example's Run method, with output lines going to the output box, or opens a form
 * example after setting the server details and licence on each FTPConnection that the form holds
 * in a field. Parameter values are kept by name across selections, so a value typed for one
 * example is offered again for any example with a parameter of the same name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;

namespace ExampleViewer
{
	/// <summary>
	/// The viewer's main window: lists the examples, shows the selected one's source and runs it
	/// with the values entered for its parameters.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private const string FTP_CLASS_NAME = "SecureFTPConnection";

		private System.Windows.Forms.ListBox examplesListBox;
		private System.Windows.Forms.Panel parametersPanel;
		private System.Windows.Forms.TabControl sourceTabControl;
		private System.Windows.Forms.TabPage vbTabPage;
		private System.Windows.Forms.RichTextBox csTextBox;
		private System.Windows.Forms.RichTextBox vbTextBox;
		private System.Windows.Forms.TextBox outputTextBox;

		/// <summary>Run examples (ExampleBase with a Run method) and the forms, by name.</summary>
		private Dictionary<string, Type> examples = new Dictionary<string, Type>();
		/// <summary>Parameter values entered so far, by name, kept as the selection changes.</summary>
		private Dictionary<string, string> values = new Dictionary<string, string>();
		/// <summary>
		/// Both arrays are rebuilt together on each selection and match index for index. They stay
		/// null until the first selection, which is why runButton_Click checks SelectedItem first.
		/// </summary>
		private ParameterInfo[] parameters;
		private TextBox[] parameterTextBoxes;

		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}

		public MainForm()
		{
			examplesListBox = new ListBox();
			examplesListBox.Dock = DockStyle.Left;
			examplesListBox.Width = 180;
			examplesListBox.SelectedIndexChanged += new EventHandler(examplesListBox_SelectedIndexChanged);
			parametersPanel = new Panel();
			parametersPanel.Dock = DockStyle.Top;
			Button runButton = new Button();
			runButton.Text = "Run";
			runButton.Dock = DockStyle.Left;
			runButton.Click += new EventHandler(runButton_Click);
			Button licenseButton = new Button();
			licenseButton.Text = "License...";
			licenseButton.Dock = DockStyle.Left;
			licenseButton.Click += new EventHandler(licenseButton_Click);
			Panel buttonsPanel = new Panel();
			buttonsPanel.Dock = DockStyle.Top;
			buttonsPanel.Height = 28;
			buttonsPanel.Controls.Add(licenseButton);
			buttonsPanel.Controls.Add(runButton);
			csTextBox = NewSourceTextBox();
			vbTextBox = NewSourceTextBox();
			TabPage csTabPage = new TabPage("C#");
			csTabPage.Controls.Add(csTextBox);
			vbTabPage = new TabPage("VB");
			vbTabPage.Controls.Add(vbTextBox);
			sourceTabControl = new TabControl();
			sourceTabControl.Dock = DockStyle.Fill;
			sourceTabControl.TabPages.Add(csTabPage);
			outputTextBox = new TextBox();
			outputTextBox.Multiline = true;
			outputTextBox.ReadOnly = true;
			outputTextBox.ScrollBars = ScrollBars.Vertical;
			outputTextBox.Dock = DockStyle.Bottom;
			outputTextBox.Height = 140;
			Panel examplePanel = new Panel();
			examplePanel.Dock = DockStyle.Fill;
			// WinForms docks the last-added control first. This order puts the parameters at the
			// very top, the buttons under them, the output at the bottom and the source in the
			// space left. Likewise, the list added after examplePanel takes the left edge before
			// examplePanel fills the rest.
			examplePanel.Controls.Add(sourceTabControl);
			examplePanel.Controls.Add(outputTextBox);
			examplePanel.Controls.Add(buttonsPanel);
			examplePanel.Controls.Add(parametersPanel);
			Controls.Add(examplePanel);
			Controls.Add(examplesListBox);
			ClientSize = new Size(900, 640);
			Text = "Example Viewer";

			Type[] types = typeof(MainForm).Assembly.GetTypes();
			// Run examples are ExampleBase subclasses with a public method named Run, and form
			// examples are Form subclasses in the ExampleViewer.Examples namespace. Each group is
			// sorted by name, and the run examples are listed first.
			foreach (Type type in types.Where(t => t.IsSubclassOf(typeof(ExampleBase)) && t.GetMethod("Run") != null).OrderBy(t => t.Name)
				.Concat(types.Where(t => t.Namespace == "ExampleViewer.Examples" && t.IsSubclassOf(typeof(Form))).OrderBy(t => t.Name)))
			{
				examples[type.Name] = type;
				examplesListBox.Items.Add(type.Name);
			}
		}

		private static RichTextBox NewSourceTextBox()
		{
			RichTextBox textBox = new RichTextBox();
			textBox.Dock = DockStyle.Fill;
			textBox.ReadOnly = true;
			textBox.WordWrap = false;
			textBox.Font = new Font(FontFamily.GenericMonospace, 9);
			return textBox;
		}

		/// <summary>
		/// Stands for the parameters of a form example, which are given to each of its connections.
		/// </summary>
		private static void FormParameters(string serverAddress, int serverPort, string userName, string password)
		{
		}

		private Type SelectedExample
		{
			get { return examples[(string)examplesListBox.SelectedItem]; }
		}

		private static bool IsRunExample(Type type)
		{
			return type.IsSubclassOf(typeof(ExampleBase));
		}

		private void examplesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Type type = SelectedExample;
			ShowSource(type);
			// A form example has no Run method to take parameters from, so the empty private
			// static FormParameters method lends its four parameters. ShowForm reads the arguments
			// by position in that order: address, port, user, password.
			parameters = (IsRunExample(type) ? type.GetMethod("Run")
				: typeof(MainForm).GetMethod("FormParameters", BindingFlags.Static | BindingFlags.NonPublic)).GetParameters();
			parametersPanel.Controls.Clear();
			parameterTextBoxes = new TextBox[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				string name = parameters[i].Name;
				Label label = new Label();
				label.Text = name;
				// Rows are 26 pixels apart. For i = 2 the label sits at y 59 and the box at y 56,
				// three pixels higher so their text lines up. The panel height below is 8 + n·26,
				// which is 112 for four parameters.
				label.Location = new Point(4, 7 + i * 26);
				label.Width = 110;
				TextBox textBox = new TextBox();
				textBox.Location = new Point(116, 4 + i * 26);
				textBox.Width = 360;
				// The lookup is by parameter name, not by example, so a serverAddress typed for
				// one example fills the box of every other example that has a parameter of that
				// name.
				textBox.Text = values.ContainsKey(name) ? values[name] : "";
				// Each box writes back to values on every change. The delegate captures name and
				// textBox, which are declared inside the loop, so each handler keeps its own pair.
				textBox.TextChanged += delegate { values[name] = textBox.Text; };
				parametersPanel.Controls.Add(label);
				parametersPanel.Controls.Add(textBox);
				parameterTextBoxes[i] = textBox;
			}
			parametersPanel.Height = 8 + parameters.Length * 26;
		}

		/// <summary>
		/// Shows the C# source, and the VB source where there is one: only the Run method of a Run
		/// example, the whole class of a form.
		/// </summary>
		private void ShowSource(Type type)
		{
			string csFile = CodeFormatter.FindFile(type.Name + ".cs");
			if (csFile == null)
				csTextBox.Text = "The source of " + type.Name + " was not found.";
			else
			{
				csTextBox.Text = CodeFormatter.FormatCSharp(type.Name, FTP_CLASS_NAME, File.ReadAllText(csFile), IsRunExample(type));
				CodeFormatter.HighlightCSharp(csTextBox);
			}
			// A missing C# file only changes the text in the C# tab. A missing VB file removes the
			// VB tab, and the next example that has a VB file adds it back.
			string vbFile = CodeFormatter.FindFile(type.Name + ".vb");
			if (vbFile == null)
				sourceTabControl.TabPages.Remove(vbTabPage);
			else
			{
				vbTextBox.Text = CodeFormatter.FormatVB(type.Name, FTP_CLASS_NAME, File.ReadAllText(vbFile), IsRunExample(type));
				CodeFormatter.HighlightVB(vbTextBox);
				// This check keeps the tab from being added twice when consecutive examples both
				// have VB files.
				if (!sourceTabControl.TabPages.Contains(vbTabPage))
					sourceTabControl.TabPages.Add(vbTabPage);
			}
		}

		private void runButton_Click(object sender, System.EventArgs e)
		{
			if (examplesListBox.SelectedItem == null)
				return;
			object[] arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				string text = parameterTextBoxes[i].Text;
				int number;
				// A text becomes a string argument unless its parameter is declared int, in which
				// case it must parse. For example, "21" gives 21, while "21a" or an empty box
				// writes an error and nothing runs.
				if (parameters[i].ParameterType != typeof(int))
					arguments[i] = text;
				else if (int.TryParse(text, out number))
					arguments[i] = number;
				else
				{
					WriteLine("Error: " + parameters[i].Name + " must be a number, not \"" + text + "\"");
					return;
				}
			}
			try
			{
				if (IsRunExample(SelectedExample))
					RunExample(SelectedExample, arguments);
				else
					ShowForm(SelectedExample, arguments);
			}
			catch (Exception ex)
			{
				// Invoke and Activator.CreateInstance wrap an exception thrown by the invoked code
				// in TargetInvocationException. One level is unwrapped here so the real type and
				// message are shown.
				if (ex is TargetInvocationException)
					ex = ex.InnerException;
				WriteLine("Error: " + ex.GetType().FullName + ": " + ex.Message);
			}
		}

		private void RunExample(Type type, object[] arguments)
		{
			// Each run gets a fresh instance, and its OutputWritten lines go to the output box.
			// The instance is disposed even when Run throws, and the exception then reaches
			// runButton_Click's catch.
			ExampleBase example = (ExampleBase)Activator.CreateInstance(type);
			example.OutputWritten += delegate(object sender, OutputEventArgs e) { WriteLine(e.Text); };
			try
			{
				type.GetMethod("Run").Invoke(example, arguments);
			}
			finally
			{
				example.Dispose();
			}
		}

		/// <summary>
		/// Shows the form with the server details and the licence given to every connection it holds.
		/// </summary>
		private void ShowForm(Type type, object[] arguments)
		{
			Form form = (Form)Activator.CreateInstance(type);
			// Reads every instance field of the form's type, public or not; GetFields does not
			// return private fields declared in base classes. A field whose value is an
			// FTPConnection or a subclass gets the arguments, and null fields fail the as cast and
			// are skipped.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				FTPConnection connection = field.GetValue(form) as FTPConnection;
				if (connection != null)
				{
					// These casts rely on runButton_Click having built the arguments from
					// FormParameters, where index 1 was parsed as an int and the others are
					// strings.
					connection.ServerAddress = (string)arguments[0];
					connection.ServerPort = (int)arguments[1];
					connection.UserName = (string)arguments[2];
					connection.Password = (string)arguments[3];
					// The licence is read when the form is shown, so a form opened before a change
					// in the License dialog keeps the earlier values.
					connection.LicenseOwner = LicenseForm.Owner;
					connection.LicenseKey = LicenseForm.Key;
				}
			}
			// The form is modeless, so Run returns at once. Exceptions from the form's later
			// events do not reach runButton_Click's catch.
			form.Show();
		}

		private void licenseButton_Click(object sender, System.EventArgs e)
		{
			using (LicenseForm licenseForm = new LicenseForm())
			{
				// After OK, the selected example's source is formatted again; Cancel, or having no
				// selection, leaves it as it is. The using block disposes the dialog, while the
				// licence values stay in LicenseForm's static fields.
				if (licenseForm.ShowDialog(this) == DialogResult.OK && examplesListBox.SelectedItem != null)
					ShowSource(SelectedExample);
			}
		}

		private void WriteLine(string line)
		{
			// CR LF is the line break that the multiline TextBox shows.
			outputTextBox.AppendText(line + "\r\n");
		}
	}
}
