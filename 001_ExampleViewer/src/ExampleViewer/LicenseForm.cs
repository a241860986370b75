/*
 * A modal dialog that edits two values held in static fields, so each instance opened during the
 * run starts from the values last confirmed with OK. MainForm reads those values through the
 * static Owner and Key properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExampleViewer
{
	/// <summary>
	/// Takes the licence owner and key that every connection of the examples gets; OK keeps them
	/// for the rest of the run, Cancel leaves them as they were.
	/// </summary>
	public class LicenseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These fields are static so the values outlive each dialog instance. Both are empty until
		/// the first OK.
		/// </summary>
		private static string owner = "";
		private static string key = "";

		private System.Windows.Forms.TextBox ownerTextBox;
		private System.Windows.Forms.TextBox keyTextBox;

		public LicenseForm()
		{
			ownerTextBox = new TextBox();
			ownerTextBox.Location = new Point(88, 12);
			ownerTextBox.Width = 240;
			ownerTextBox.Text = owner;
			keyTextBox = new TextBox();
			keyTextBox.Location = new Point(88, 40);
			keyTextBox.Width = 240;
			keyTextBox.Text = key;
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Location = new Point(172, 72);
			// Setting DialogResult makes the button close the dialog and return OK from
			// ShowDialog. The Click handler runs before ShowDialog returns, so the values are
			// already saved when the caller sees OK.
			okButton.DialogResult = DialogResult.OK;
			okButton.Click += new EventHandler(okButton_Click);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.Location = new Point(253, 72);
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add(NewLabel("License Owner:", 15));
			Controls.Add(ownerTextBox);
			Controls.Add(NewLabel("License Key:", 43));
			Controls.Add(keyTextBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size(340, 106);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Text = "License";
		}

		/// <summary>
		/// The new keyword hides the instance property Form.Owner. This static property returns the
		/// saved licence owner, not the owning window.
		/// </summary>
		public static new string Owner
		{
			get { return owner; }
		}

		public static string Key
		{
			get { return key; }
		}

		private static Label NewLabel(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, y);
			label.AutoSize = true;
			return label;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Only the OK path writes back. Text that is edited and then cancelled is dropped, and
			// the next dialog shows the last saved values again.
			owner = ownerTextBox.Text;
			key = keyTextBox.Text;
		}
	}
}
