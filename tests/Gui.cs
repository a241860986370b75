using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: the test servers' details, and driving a form by its controls.</summary>
static class Gui
{
	public const string Dir = "/tmp/ftp-test-servers";
	public const string Host = "127.0.0.1";

	/// <summary>A private field of a form, such as one of its controls.</summary>
	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
	}

	/// <summary>Raises a control's Click, as a mouse click on it does.</summary>
	public static void Click(Control control)
	{
		Raise(control, "OnClick", EventArgs.Empty);
	}

	/// <summary>Raises an event of a control as the user's action does, by its On... method.</summary>
	public static void Raise(Control control, string method, EventArgs e)
	{
		control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
			.Invoke(control, new object[] { e });
	}

	/// <summary>Once a form of type T is shown (a modal dialog, say), hands it to answer.</summary>
	public static void WhenShown<T>(Action<T> answer, Func<T, bool> match = null) where T : Form
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
		timer.Tick += delegate
		{
			T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (match == null || match(f)));
			if (form != null)
			{
				timer.Dispose();
				answer(form);
			}
		};
		timer.Start();
	}

	/// <summary>Once a dialog with this button is shown (a file dialog or a message box), presses the button.</summary>
	public static void Answer(string button)
	{
		WhenShown<Form>(form => Controls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick(),
			form => Controls(form).OfType<Button>().Any(b => b.Text.Replace("&", "") == button));
	}

	public static IEnumerable<Control> Controls(Control parent)
	{
		foreach (Control control in parent.Controls)
		{
			yield return control;
			foreach (Control child in Controls(control))
				yield return child;
		}
	}

	/// <summary>Processes the form's messages until done is true, for at most 30 seconds.</summary>
	public static void WaitFor(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out");
			Application.DoEvents();
			Thread.Sleep(20);
		}
	}
}

/// <summary>The viewer's main window, driven as a user drives it.</summary>
class Viewer : IDisposable
{
	public readonly ExampleViewer.MainForm Form = new ExampleViewer.MainForm();

	public Viewer()
	{
		Form.Show();
	}

	public void Select(string example)
	{
		Gui.Field<ListBox>(Form, "examplesListBox").SelectedItem = example;
	}

	public string Source
	{
		get { return Gui.Field<RichTextBox>(Form, "csTextBox").Text; }
	}

	/// <summary>Selects the example, enters the values for its parameters and presses Run; returns the new output.</summary>
	public string Run(string example, params string[] values)
	{
		Select(example);
		TextBox[] boxes = Gui.Field<TextBox[]>(Form, "parameterTextBoxes");
		Assert.Equal(values.Length, boxes.Length);
		for (int i = 0; i < values.Length; i++)
			boxes[i].Text = values[i];
		TextBox output = Gui.Field<TextBox>(Form, "outputTextBox");
		int start = output.TextLength;
		Press("Run");
		return output.Text.Substring(start);
	}

	public void Press(string button)
	{
		Gui.Field<Panel>(Form, "parametersPanel").Parent.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>())
			.First(b => b.Text == button).PerformClick();
	}

	/// <summary>Closes the viewer and every form opened from it.</summary>
	public void Dispose()
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			form.Dispose();
	}
}
