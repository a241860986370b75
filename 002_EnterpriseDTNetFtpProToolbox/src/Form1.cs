/*
 * Installs or removes the "FTP" Visual Studio toolbox tab for the assembly that contains
 * FTPConnection, using Visual Studio's COM automation object. Main reads the command line, where
 * "/u" switches to removal and every other argument names a toolbox item to delete after the
 * assembly's components are added. For each Visual Studio version whose automation ProgID is
 * registered, Main calls the matching registrar with the same path, mode, tab name and exclude
 * list. Each registrar waits until any running instance of that version is closed, starts a new
 * automation instance, finds the tab by name, then deletes it or fills it, and finally releases
 * the instance. The 2005 and 2008 registrars first register MessageFilter through the
 * IOleMessageFilter interface declared at the end of this file, and build a temporary project for
 * the IDE to open.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnvDTE;
using EnvDTE80;
using Window = EnvDTE.Window;
using Solution=EnvDTE.Solution;
using Project=EnvDTE.Project;

namespace EnterpriseDT.Net.Ftp.Pro.Toolbox
{
    /// <summary>
    /// Only the static Main entry point below is defined in this class.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// A single-threaded apartment is required because CoRegisterMessageFilter, called by the
        /// registrars through MessageFilter, only works on STA threads, and the COM automation
        /// calls run on this thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Location is the full path of the loaded assembly file, which each registrar passes
            // to ToolBoxItems.Add so the IDE loads its components.
            string path = typeof(FTPConnection).Assembly.Location;
            bool install = true;
            // GetCommandLineArgs puts the executable path at index 0, so RemoveAt(0) leaves only
            // user arguments; for "toolbox.exe /u" the list becomes ["/u"] and install becomes
            // false.
            ArrayList commandLineArgs = new ArrayList(Environment.GetCommandLineArgs());
            commandLineArgs.RemoveAt(0);
            ArrayList excludeList = new ArrayList();
            // The comparison is exact and case-sensitive, so "/U" is treated as an exclude name,
            // not as the uninstall switch; a repeated argument is simply added twice.
            foreach (string s in commandLineArgs)
            {
                if (s == "/u") install = false;
                else excludeList.Add(s);
            }
            // Each version has its own try block, so an exception from one registrar is written to
            // standard error and the later versions are still processed.
            try {
                // GetTypeFromProgID returns null when the ProgID is not registered, so a registrar
                // runs only for Visual Studio versions installed on this machine.
                if (Type.GetTypeFromProgID("VisualStudio.DTE.7.1") != null)
                    VS2003Registrar.Register(path, install, "FTP", excludeList);
            } catch (Exception x) {
                Console.Error.WriteLine("{0}: {1}\n{2}", x.GetType().FullName, x.Message, x.StackTrace);
            }
            try {
                if (Type.GetTypeFromProgID("VisualStudio.DTE.8.0") != null)
                    VS2005Registrar.Register(path, install, "FTP", excludeList);
            } catch (Exception x) {
                Console.Error.WriteLine("{0}: {1}\n{2}", x.GetType().FullName, x.Message, x.StackTrace);
            }
            try {
                if (Type.GetTypeFromProgID("VisualStudio.DTE.9.0") != null)
                    VS2008Registrar.Register(path, install, "FTP", excludeList);
            } catch (Exception x) {
                Console.Error.WriteLine("{0}: {1}\n{2}", x.GetType().FullName, x.Message, x.StackTrace);
            }
            try {
                if (Type.GetTypeFromProgID("VisualStudio.DTE.10.0") != null)
                    VS2010Registrar.Register(path, install, "FTP", excludeList);
            } catch (Exception x) {
                Console.Error.WriteLine("{0}: {1}\n{2}", x.GetType().FullName, x.Message, x.StackTrace);
            }
        }
    }

    public class VS2003Registrar
    {
        /// <summary>
        /// Adds or removes the toolbox tab in Visual Studio 2003; install true creates the tab only
        /// if it is absent, install false deletes it only if it is present, and the other two cases
        /// leave the toolbox unchanged.
        /// </summary>
        public static void Register(string dllPath, bool install, string tabName, ArrayList excludeList)
        {
            // GetActiveObject throws when no instance is running, and the catch sets dte to null,
            // which ends the loop. While an instance is running, OK re-checks and Cancel returns
            // without touching the toolbox.
            DTE dte = null;
            // Loop to (re)try until we break out by returning
            do
            {
                try
                {
                    dte = (DTE)Marshal.GetActiveObject("VisualStudio.DTE.7.1");
                    if (dte != null)
                    {
                        string message = install
                            ? "Please close Visual Studio 2003 so that new controls may be added to the toolbox."
                            : "Please close Visual Studio 2003 so that controls may be removed from the toolbox.";
                        string title = install ? "Installing Toolbox Tab" : "Uninstalling Toolbox Tab";
                        if (MessageBox.Show(message, title,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Error) ==
                            DialogResult.Cancel)
                            return;
                    }
                }
                catch
                {
                    dte = null;
                }
            } while (dte != null);

            // Now try to create the object
            if (dte == null)
            {
                // Unlike the later registrars, this path checks for a missing ProgID itself and
                // reports it on standard error.
                Type t = Type.GetTypeFromProgID("VisualStudio.DTE.7.1");
                if (t == null)
                {
                    Console.Error.WriteLine("Visual Studio.NET 2003 not installed");
                    return;
                }
                // CreateInstance starts a new automation instance, separate from any IDE the user
                // runs.
                dte = (DTE)Activator.CreateInstance(t, true);
            }
            if (dte != null)
            {
                // Manipulate the toolbox
                try
                {
                    // The toolbox window is looked up by its fixed window GUID, and its Object is
                    // cast to ToolBox to reach the tab collection.
                    Window w = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                    ToolBox tb = (ToolBox) w.Object;
                    ToolBoxTabs tbTabs = tb.ToolBoxTabs;
                    ToolBoxTab newTab = null;
                    // The first tab whose name matches tabName exactly is used; newTab stays null
                    // if none matches.
                    foreach (ToolBoxTab tab in tbTabs)
                    {
                        if (tab.Name == tabName)
                        {
                            newTab = tab;
                            break;
                        }
                    }

                    if (!install && newTab != null)
                    {
                        w.Visible = true; // show the toolbox
                        w.DTE.ExecuteCommand("View.PropertiesWindow", ""); // show properties window
                        newTab.Activate();
                        // Item is 1-based, so an empty tab has no item to select.
                        if (newTab.ToolBoxItems.Count > 0) newTab.ToolBoxItems.Item(1).Select(); // allow deletion (silly API!)
                        newTab.Delete();
                    }
                    else if (install && newTab == null)
                    {
                        // Tabs.Add returns the new tab, which the next steps show, activate and
                        // fill.
                        newTab = tbTabs.Add(tabName);
                        w.Visible = true; // show the toolbox
                        w.DTE.ExecuteCommand("View.PropertiesWindow", ""); // show properties window
                        newTab.Activate();
                        newTab.ToolBoxItems.Item(1).Select(); // allow addition (silly API!)
                        // An empty item name together with the assembly path and the
                        // DotNETComponent format adds the components found in that assembly as
                        // items.
                        newTab.ToolBoxItems.Add("", dllPath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                        if (excludeList.Count > 0)
                        {
                            // Matching items are collected first and deleted in a second loop, so
                            // the ToolBoxItems collection is not changed while it is being
                            // enumerated.
                            ArrayList items = new ArrayList();
                            // We have some excludes
                            foreach (ToolBoxItem tbi in newTab.ToolBoxItems)
                            {
                                if (excludeList.Contains(tbi.Name))
                                    items.Add(tbi);
                            }
                            foreach (ToolBoxItem tbi in items)
                                tbi.Delete();
                        }
                    }
                }
                catch (Exception x)
                {
                    // VS2003 doesn't get it quite right, but it may still work
                    string exMesage =
                        "Could not install FTP components into toolbox. These may be manually installed by right-clicking on the toolbox "
                        + "and using Choose Items to add the DLL explicitly. (" + x.Message + ")";
                    // The error is only shown, not rethrown, so ReleaseComObject below still runs.
                    MessageBox.Show(exMesage);
                }
                Marshal.ReleaseComObject(dte);
            }
        }
    }

    public class VS2005Registrar
    {
        /// <summary>
        /// Same contract as the 2003 registrar, except that install also reuses an existing tab by
        /// emptying it before adding the assembly again. Both the Cancel return and the cleanup
        /// after the toolbox work call MessageFilter.Revoke.
        /// </summary>
        public static void Register(string dllPath, bool install, string tabName, ArrayList excludeList)
        {
            // We need a project to attach to because VS2005 and later
            // don't allow direct manipulation of the toolbox. We have to do it via automation.
            string dummyProject = "__dummyproject__";
            // The project folder lives under the user's temp directory and is deleted up front so
            // that AddFromTemplate writes into a folder that does not already exist.
            string path = Path.Combine(Path.GetTempPath(), dummyProject);
            if (Directory.Exists(path))
                new DirectoryInfo(path).Delete(true);
            // Registering the filter before any automation call lets COM retry calls that the busy
            // IDE rejects instead of failing them at once (see RetryRejectedCall).
            MessageFilter.Register();

            DTE dte = null;
            // Loop to (re)try until we break out by returning
            do
            {
                try
                {
                    dte = (DTE)Marshal.GetActiveObject("VisualStudio.DTE.8.0");
                    if (dte != null)
                    {
                        string message = install
                            ? "Please close Visual Studio 2005 so that new controls may be added to the toolbox."
                            : "Please close Visual Studio 2005 so that controls may be removed from the toolbox.";
                        string title = install ? "Installing Toolbox Tab" : "Uninstalling Toolbox Tab";
                        if (MessageBox.Show(message, title,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Error) ==
                            DialogResult.Cancel)
                        {
                            // Pairs with the Register call above, so the filter does not stay
                            // installed on this thread after an early return.
                            MessageFilter.Revoke();
                            return;
                        }
                    }
                }
                catch
                {
                    dte = null;
                }
            } while (dte != null);

            // Now try to create the object
            Type t = Type.GetTypeFromProgID("VisualStudio.DTE.8.0");
            // The ProgID is not checked for null here because Main calls this method only after
            // GetTypeFromProgID returned a type.
            dte = (DTE)Activator.CreateInstance(t, true);
            if (dte != null)
            {
                // Manipulate the toolbox
                try
                {
                    // Solution2 is needed for GetProjectTemplate, which returns the path of an
                    // installed project template.
                    Solution2 sol = (Solution2)dte.Solution;
                    string templateFile = null;
                    // The C# Windows Application template is tried first; if that lookup throws,
                    // the Visual Basic template is used instead.
                    try
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "CSharp");
                    }
                    catch (Exception)
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "VisualBasic");
                    }
                    // The last argument, false, adds the project to the current solution rather
                    // than closing it and opening a new one.
                    sol.AddFromTemplate(templateFile, path, dummyProject, false);

                    Window w = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                    ToolBox tb = (ToolBox) w.Object;
                    ToolBoxTab newTab = null;
                    ToolBoxTabs tbTabs = tb.ToolBoxTabs;
                    foreach (ToolBoxTab tab in tbTabs)
                    {
                        if (tab.Name == tabName)
                        {
                            newTab = tab;
                            break;
                        }
                    }

                    if (!install && newTab != null)
                    {
                        newTab.Activate();
                        if (newTab.ToolBoxItems.Count > 0) newTab.ToolBoxItems.Item(1).Select(); // allow deletion (silly API!)
                        newTab.Delete();
                    }
                    else if (install)
                    {
						// An existing tab is reused: its items are removed and the assembly is
						// added again, so repeated installs refresh the tab.
						if (newTab == null) newTab = tbTabs.Add(tabName);
						else
						{
							// ToolBoxItems is 1-based, and deleting from the last index down keeps
							// the lower indexes valid; with three items the loop deletes items 3,
							// 2 and 1. A failed delete is skipped and the loop continues.
							for (int i = newTab.ToolBoxItems.Count; i >= 1; i--)
							{
								try
								{
									newTab.ToolBoxItems.Item(i).Delete();
								}
								catch (Exception)
								{
									// ignore it. VS 2005 can't clear out a tab very well.
								}
							}
						}
						newTab.Activate();
	                    // The assembly is added under the item name "MyControlLibrary" with the
	                    // DotNETComponent format, which loads the components it contains into the
	                    // active tab.
	                    newTab.ToolBoxItems.Add("MyControlLibrary", dllPath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                        if (excludeList.Count > 0)
                        {
                            ArrayList items = new ArrayList();
                            // We have some excludes
                            foreach (ToolBoxItem tbi in newTab.ToolBoxItems)
                            {
                                if (excludeList.Contains(tbi.Name))
                                    items.Add(tbi);
                            }
                            foreach (ToolBoxItem tbi in items)
                                tbi.Delete();
                        }
						// false closes the solution without saving it; this happens only in the
						// install branch.
						sol.Close(false);
                    }
                    Project foundProject = null;
				    foreach (Project project in sol.Projects)
				    {
					    if (project.Name == dummyProject)
					    {
						    foundProject = project;
						    break;
					    }
				    }
                }
                catch (Exception x)
                {
                    string exMesage =
                        "Could not install FTP components into toolbox. These may be manually installed by right-clicking on the toolbox "
                        + "and using Choose Items to add the DLL explicitly. (" + x.Message + ")";
                    MessageBox.Show(exMesage);
                }
				// Cleanup runs whether or not the toolbox work threw: the automation instance
				// started above is shut down and released, the message filter is removed, and the
				// temporary project folder is deleted.
				dte.Quit();
				Marshal.ReleaseComObject(dte);
				MessageFilter.Revoke();
				if (Directory.Exists(path))
					new DirectoryInfo(path).Delete(true);
            }
        }
    }

    public class VS2008Registrar
    {
        /// <summary>
        /// Same steps as VS2005Registrar, bound to the Visual Studio 2008 automation ProgID,
        /// including the temporary project and the message filter.
        /// </summary>
        public static void Register(string dllPath, bool install, string tabName, ArrayList excludeList)
        {
            // We need a project to attach to because VS2005 and later
            // don't allow direct manipulation of the toolbox. We have to do it via automation.
            string dummyProject = "__dummyproject__";
            string path = Path.Combine(Path.GetTempPath(), dummyProject);
            if (Directory.Exists(path))
                new DirectoryInfo(path).Delete(true);
            MessageFilter.Register();

            DTE dte = null;
            // Loop to (re)try until we break out by returning
            do
            {
                try
                {
                    // As in the 2005 loop, an exception here means no instance is running, which
                    // ends the wait; Cancel revokes the filter and returns.
                    dte = (DTE)Marshal.GetActiveObject("VisualStudio.DTE.9.0");
                    if (dte != null)
                    {
                        string message = install
                            ? "Please close Visual Studio 2008 so that new controls may be added to the toolbox."
                            : "Please close Visual Studio 2008 so that controls may be removed from the toolbox.";
                        string title = install ? "Installing Toolbox Tab" : "Uninstalling Toolbox Tab";
                        if (MessageBox.Show(message, title,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Error) ==
                            DialogResult.Cancel)
                        {
                            MessageFilter.Revoke();
                            return;
                        }
                    }
                }
                catch
                {
                    dte = null;
                }
            } while (dte != null);

            // Now try to create the object
            Type t = Type.GetTypeFromProgID("VisualStudio.DTE.9.0");
            dte = (DTE)Activator.CreateInstance(t, true);
            if (dte != null)
            {
                // Manipulate the toolbox
                try
                {
                    Solution2 sol = (Solution2)dte.Solution;
                    string templateFile = null;
                    try
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "CSharp");
                    }
                    catch (Exception)
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "VisualBasic");
                    }
                    // The temporary project is created under the temp folder deleted at the start
                    // of this method.
                    sol.AddFromTemplate(templateFile, path, dummyProject, false);

                    Window w = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                    ToolBox tb = (ToolBox) w.Object;
                    ToolBoxTab newTab = null;
                    ToolBoxTabs tbTabs = tb.ToolBoxTabs;
                    foreach (ToolBoxTab tab in tbTabs)
                    {
                        if (tab.Name == tabName)
                        {
                            newTab = tab;
                            break;
                        }
                    }

                    if (!install && newTab != null)
                    {
                        newTab.Activate();
                        if (newTab.ToolBoxItems.Count > 0) newTab.ToolBoxItems.Item(1).Select(); // allow deletion (silly API!)
                        newTab.Delete();
                    }
                    else if (install)
                    {
						if (newTab == null) newTab = tbTabs.Add(tabName);
						else
						{
							// Counting down from Count to 1 empties the existing tab without
							// skipping items as the collection shrinks; failed deletions are
							// ignored.
							for (int i = newTab.ToolBoxItems.Count; i >= 1; i--)
							{
								try
								{
									newTab.ToolBoxItems.Item(i).Delete();
								}
								catch (Exception)
								{
									// ignore it. VS 2005 can't clear out a tab very well.
								}
							}
						}
						newTab.Activate();
	                    // The assembly is added under the item name "MyControlLibrary" as a .NET
	                    // component item.
	                    newTab.ToolBoxItems.Add("MyControlLibrary", dllPath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                        if (excludeList.Count > 0)
                        {
                            ArrayList items = new ArrayList();
                            // We have some excludes
                            foreach (ToolBoxItem tbi in newTab.ToolBoxItems)
                            {
                                if (excludeList.Contains(tbi.Name))
                                    items.Add(tbi);
                            }
                            foreach (ToolBoxItem tbi in items)
                                tbi.Delete();
                        }
						sol.Close(false);
                    }
                    Project foundProject = null;
				    foreach (Project project in sol.Projects)
				    {
					    if (project.Name == dummyProject)
					    {
						    foundProject = project;
						    break;
					    }
				    }
                }
                catch (Exception x)
                {
                    string exMesage =
                        "Could not install FTP components into toolbox. These may be manually installed by right-clicking on the toolbox "
                        + "and using Choose Items to add the DLL explicitly. (" + x.Message + ")";
                    MessageBox.Show(exMesage);
                }
				// Quit shuts down only the instance started by CreateInstance above; the folder
				// removal after it cleans up the project that AddFromTemplate created.
				dte.Quit();
				Marshal.ReleaseComObject(dte);
				MessageFilter.Revoke();
				if (Directory.Exists(path))
					new DirectoryInfo(path).Delete(true);
            }
        }
    }

	/// <summary>
	/// COM declaration of the message filter interface, with methods listed in vtable order; it is
	/// implemented by MessageFilter and passed to CoRegisterMessageFilter.
	/// </summary>
	[ComImport,
	Guid("00000016-0000-0000-C000-000000000046"), // IOleMessageFilter
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IOleMessageFilter
	{
		/// <summary>
		/// PreserveSig makes each method return its int result directly to COM instead of having
		/// the runtime turn it into an HRESULT and exceptions, which these callbacks need because
		/// their return values are flags and delays.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int HandleInComingCall(
			int dwCallType,
			IntPtr hTaskCaller,
			int dwTickCount,
			IntPtr lpInterfaceInfo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int RetryRejectedCall(
			IntPtr hTaskCallee,
			int dwTickCount,
			int dwRejectType);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int MessagePending(
			IntPtr hTaskCallee,
			int dwTickCount,
			int dwPendingType);
	}
}
