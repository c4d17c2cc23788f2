/*
 * Builds the one-line status text shown for an experiment tree node, formats byte counts, keeps
 * the USB drive logon/logoff menu item in step with the current user path, and opens help.
 * GetNodeInfo looks a node up by its element ID and branches on whether the node carries an image
 * description. Both branches end with a size suffix from SizeString. UserPathChanged is a message
 * handler that only re-runs UpdateUSBDriveMenu.
 */
namespace LASLife 
{
	using System;
	using System.Windows.Forms;
	using System.Text;
	using TaldeVel;			

	using SoftwarePatterns;
    using GUISubject;	
    using VelmeTro.SubControls;
    using ResLibrary;

    using LMSRoutedInterfacesWrapper;

	/// <summary>
	/// Main window of the application
	/// </summary>
	public sealed partial class MainFrame: Form, IMessageFilter, IMainApp 
	{
        #region Construction and Destruction

        static MainFrame()
        {
        }

        /// <summary>
        /// Returns an empty string for an unknown ID. An image node gives its name, then "Tag=count
        /// " for each dimension, then the size, for example "Img X=512 Y=512  (524 KB) ". Any other
        /// node gives its name, its child count and the size.
        /// </summary>
        public string GetNodeInfo(int DCElementID)
        {
            StringBuilder sb = new StringBuilder(200);
            CommonDataStructures.DCNode node = CommonDataStructures.ExperimentManager.Instance.GetNode(DCElementID);
            if (node == null)
            {
                return "";
            }
			sb.Append(node.Name);
            if (node.ImageDescription != null)
            {
				sb.Append(" ");
				// If reading the dimensions throws, the text already appended is kept and the size
				// suffix is still added after the catch.
				try
				{
					int NoOfDims = node.ImageDescription.NumberOfDimensions;
					for (int i = 0 ; i < NoOfDims ; i++ ) 
					{
						DMDimensionDescription desc = node.ImageDescription.GetDimDescription(i);
						sb.AppendFormat("{0}={1} ", desc.DimensionTag, desc.NumberOfElements);
					}
				}
                catch(Exception exc)
				{
					exc.Equals(null);
				   	sb.Append("");
				}
				sb.Append(" ("+SizeString(node.MemorySize)+") ");
            }
            else
            {
                sb.Append(" ");
                int childCount =  node.Children.Count;
                // Picks the wording by count: 0 gives "empty", 1 gives "1 item", and 3 gives "3
                // items".
                switch (childCount)
                {
                    case 0:
                        sb.Append("empty");
                        break;
                    case 1:
                        sb.Append("1 item");
                        break;
                    default:
                        sb.AppendFormat("{0} items", childCount.ToString());
                        break;
                }

                if (node.Type == typeof (DMExperiment))
                {
                    // Only experiment nodes fetch their element to append its path. The element is
                    // disposed straight after use, and a failure just leaves the path out.
                    try
                    {
                        // receive experiment to get the path
                        DMExperiment exp =
                            (DMExperiment) TaldeVel.DataContainerClient.Instance().GetFactory().GetElement(
                                node.ElementID);
                        sb.Append(" " + exp.Path);
                        exp.Dispose();
                    }
                    catch (Exception e)
                    {
                        e.Equals(null);
                    }
                }
                sb.Append(" (" + SizeString(node.MemorySize) + ") ");					
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses decimal steps of 1000, not 1024. Values below 1000 print as a whole number with no
        /// unit. Example: 1500 becomes 1.5, and the "0." format rounds it to "2 KB". 2,500,000
        /// becomes "2.5 MB".
        /// </summary>
        string SizeString(double size)
        {
            string ret="";
            if (size < 1000)
                ret = size.ToString("0.");
            else
            {
                if (size < 1000000)
                {
                    size /= 1000;
                    ret = size.ToString("0. KB");
                }
                else if (size < 1000000000)
                {
                    size /= 1000000;
                    ret = size.ToString("0.0 MB");
                }
                else
                {
                    size /= 1000000000;
                    ret = size.ToString("0.0 GB");
                }
            }

            return ret;
        }

        /// <summary>
        /// The enum of wizards that required the UI
        /// </summary>
        enum UIWizards
        {
            /// <summary>FCSWizard ID</summary>
            FCS = 42001,
            /// <summary>EFICWizard ID</summary>
            EFIC = 42002,
			AF6000E = 42003
        }

        void UserPathChanged(object source, SoftwarePatterns.PostMessageArgs e)
        {
            UpdateUSBDriveMenu();
        }

        void UpdateUSBDriveMenu()
        {
            // The menu item shows the user name and is enabled only when the diversion strategy
            // compares equal to "AutoSearch".
            string searchStrategy = CommonDataStructures.AppEnvironment.EvalDiversionFile();
            bool bAutoSearch = searchStrategy.CompareTo("AutoSearch") == 0;

            // Enabled is assigned only in the non-default branch. On the default path the item
            // keeps whatever enabled state it already had.
            if (CommonDataStructures.AppEnvironment.IsCurrentPathDefaultPath())
            {
                menuLogOffUSBUser.Text = "USB Drive Logon";
            }
            else
            {
                menuLogOffUSBUser.Text = "USB Drive Logoff";
                if (bAutoSearch)
                    menuLogOffUSBUser.Text += " " + CommonDataStructures.AppEnvironment.GetUserName();

                menuLogOffUSBUser.Enabled = bAutoSearch;
            }
        }
        
        public delegate void ChangedExperimentTree(object source);
        
        #endregion

        /// <summary>
        /// Posts a help command for the given navigation values. Any exception is written to the
        /// debug tracer instead of being passed on, so the method always returns true.
        /// </summary>
        public bool ShowHelp(string Nav, int HNav)
        {
            try
            {
                GUISubject.Commands.CommandShowHelp cmd = new GUISubject.Commands.CommandShowHelp(Nav, HNav);
                cmd.PostDo();
            }
            catch (Exception e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();

            }
            return true;
        }
    }
}
