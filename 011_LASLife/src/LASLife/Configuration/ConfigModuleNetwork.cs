/*
 * ConfigModuleNetwork derives from LMSControlPanel and has only an empty constructor, so all of
 * its behaviour comes from the base panel.
 */
using System.Windows.Forms;

using System.Security.Permissions;

using SoftwarePatterns;
using So = SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;


using MS;
using System.Resources;

using CommonDataStructures;
using LASLife.Viewer;

using ChartControl;

namespace LASLife.Configuration
{
	public class ConfigModuleNetwork : LMSControlPanel
	{
		public ConfigModuleNetwork()
		{
		}
	}
}
