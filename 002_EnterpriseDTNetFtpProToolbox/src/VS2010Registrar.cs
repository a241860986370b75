/*
 * Adds or removes the "FTP" toolbox tab in Visual Studio 2010 through a DTE2 automation instance,
 * using the same temporary project and message filter steps as the 2005 and 2008 registrars.
 * Unlike those, it does not wait for running instances to close and starts a new instance at once.
 * The tab is found by exact name; removal deletes it, while install creates it or empties it, adds
 * the assembly's components, then deletes every item whose name is in the exclude list. The
 * instance is then shut down and released, the filter revoked and the temporary folder deleted.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnvDTE;
using EnvDTE80;
using Window = EnvDTE.Window;
using Solution = EnvDTE.Solution;
using Project = EnvDTE.Project;

namespace EnterpriseDT.Net.Ftp.Pro.Toolbox
{
    public class VS2010Registrar
    {
        public static void Register(string dllPath, bool install, string tabName, ArrayList excludeList)
        {
            // We need a project to attach to because VS2005 and later
            // don't allow direct manipulation of the toolbox. We have to do it via automation.
            string dummyProject = "__dummyproject__";
            // The project folder is under the user's temp directory; deleting it first gives
            // AddFromTemplate a path that does not yet exist.
            string path = Path.Combine(Path.GetTempPath(), dummyProject);
            if (Directory.Exists(path))
                new DirectoryInfo(path).Delete(true);
            // Registered before the automation instance is created, so calls the busy IDE rejects
            // are retried; Revoke is called at the end of the cleanup below.
            MessageFilter.Register();

            DTE2 dte = null;

            // Now try to create the object
            Type t = Type.GetTypeFromProgID("VisualStudio.DTE.10.0");
            // Main calls this method only after the 10.0 ProgID resolved to a type, so t is not
            // null here.
            dte = (DTE2)Activator.CreateInstance(t, true);
            if (dte != null)
            {
                // Manipulate the toolbox
                try
                {
                    Solution2 sol = (Solution2)dte.Solution;
                    string templateFile = null;
                    // The C# Windows Application template is tried first; if that lookup throws,
                    // the Visual Basic one is used.
                    try
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "CSharp");
                    }
                    catch (Exception)
                    {
                        templateFile = sol.GetProjectTemplate("WindowsApplication.zip", "VisualBasic");
                    }
                    sol.AddFromTemplate(templateFile, path, dummyProject, false);

                    // The toolbox window is looked up by its fixed window GUID, and its Object is
                    // cast to ToolBox.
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
							// Items are deleted from the last 1-based index down, so each
							// remaining index stays valid; failures are ignored.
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
	                    newTab.ToolBoxItems.Add("MyControlLibrary", dllPath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                        if (excludeList.Count > 0)
                        {
                            // Excluded items are gathered first and deleted afterwards, so the
                            // collection is not modified during enumeration.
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
				// This cleanup runs even after the catch has shown an error, because that
				// exception is not rethrown.
				dte.Quit();
				Marshal.ReleaseComObject(dte);
				MessageFilter.Revoke();
				if (Directory.Exists(path))
					new DirectoryInfo(path).Delete(true);
            }
        }
    }
}
