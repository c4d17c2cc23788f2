/*
 * Keeps, as one shared parameter set under "ROIs"/"LoadSave", the last directories used to load
 * and save ROI files. OnSerialize uses the same calls for storing and loading, with the archive's
 * IsStoring flag choosing the direction. Reset supplies the values used when nothing has been
 * stored yet.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using LASLife;
using LASLife.Controls;
using LASLife.Forms;
using SoftwarePatterns;
using CommonDataStructures;
using ImageConversion;
using ImageProcessing;
using MacroInterface;
using DOD = LASLife.Viewer.Decorator;

namespace LASLife.Viewer.Decorator
{
	public class ParameterSafe_DecoratorROIs : ParameterSafe
	{
		private ParameterSafe_DecoratorROIs()
			: base(ESystem.eThisSystem, "ROIs", "LoadSave")
		{
		}
		
		private static ParameterSafe_DecoratorROIs m_Instance = new ParameterSafe_DecoratorROIs();
		public static ParameterSafe_DecoratorROIs Instance { get { return m_Instance; } }
		
		public string LastLoadDirectory;
		public string LastSaveDirectory;
		
		public override void OnSerialize(ParameterSafeArchive ar) 
		{
			// A version other than 1 is only traced, and both paths are still read.
			if (ar.SerializeAndCheckVersion(1) != 1)
			{
				DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");
			}
			
			ar.SerializeParam("LastLoadDirectory", ref LastLoadDirectory);
			ar.SerializeParam("LastSaveDirectory", ref LastSaveDirectory);
			if (! ar.IsStoring)
			{
				// After loading, a save directory that no longer exists falls back to the default
				// save path. The load directory is kept as read, even if it is missing.
				if (! System.IO.Directory.Exists(LastSaveDirectory))
				{
					LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
				}
			}
		}
		
		public override void Reset()
		{
			// Clears the load directory but never leaves the save directory empty.
			LastLoadDirectory = "";
			LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
		}
	}
}
