using System;
using CommonDataStructures;
using SoftwarePatterns;
using TaldeVel;

namespace GUISubject
{
	/// <summary>
	/// Singleton class. Provides access to Data Container and the Data Manager.
	/// </summary>
	public class DataManager : IDisposable
	{
		#region Public Methods

		/// <summary>
		/// Name of this application under Data Container.
		/// </summary>
		public static string DCApplicationName {get {return "LAS AF";}}
		/// <summary>
		/// Getter
		/// </summary>
		public static DataManager Instance
		{
			get {return m_Instance;}
		}

		/// <summary>
		/// Set name of the Data Container log-file.
		/// </summary>
		public static void SetLogFileName(string LogFileName)
		{
			DataContainerClient.SetLogFileName(LogFileName);
		}

		public static void AllocVirtualMemoryForStartUp()
		{
			DataContainerClient.AllocVirtualMemoryForStartUp();
		}

		public static void FreeVirtualMemoryForStartUp()
		{
			DataContainerClient.FreeVirtualMemoryForStartUp();
		}

		public void Init()
		{
            try
            {
                // Nothing below runs unless the client instance was created, so a failed
                // connection leaves DataContainer null and Factory keeps throwing.
                if (!DataContainerClient.CreateAndInitInstance())
                {
                    throw new System.Exception("Can't connect to the Data Container");
                }
                DataContainer = DataContainerClient.Instance();
                DataContainer.LogOn(System.Environment.UserName, DCApplicationName);
                // The callback handler is built on the logged-on container, so it must come after
                // LogOn and before ExperimentManager.Init.
                DCCallBackHandler = new DataManagerCallBackHandler(DataContainer);
                ExperimentManager.Init();
            }
            catch (System.Exception es)
            {
         
                throw es;
            }
		}

		/// <summary>
		/// Implementation of <see cref="IDisposable"/>.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Log off the DM.
		/// </summary>
		public void LogOff()
		{
			// Before Init this does nothing.
			if(DataContainer!=null)
			{
				DataContainer.LogOff();
			}
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~DataManager()
		{
			Dispose(false);
		}

		#endregion // Public Members
		#region Private Methods

		/// <summary>
		/// Helper function for IDispose.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// The callback handler was built on the container, so it is released first.
			if(DCCallBackHandler!=null)
			{
				DCCallBackHandler.Dispose();
				DCCallBackHandler = null;
			}
			if(DataContainer!=null)
			{
				DataContainer.Dispose();
			}
		}

		#endregion // Private Members
		#region Public Properties

		/// <summary>
		/// This interface provides access methods to DM objects.
		/// </summary>
		public DMObjectFactory Factory
		{
			get
			{
				if(DataContainer==null)
				{
					throw new Exception("Data Manager not initialized");
				}
				return DataContainer.GetFactory();
			}
		}
		#endregion // Public Properties
		#region Public Fields

		/// <summary>
		/// Direct interface to Data Container.
		/// NOTE:Not in the CS style, I know. But why to encapsulate it in a member property?
		/// Making a readonly field would make unnecessary difficulties in C#.
		/// </summary>
		public DataContainerClient DataContainer;
		#endregion // Public Fields
		#region Private Fields

		/// <summary>
		/// Created at type initialization, but it stays unusable until Init has been called once.
		/// </summary>
		private static readonly DataManager m_Instance = new DataManager();
		DataManagerCallBackHandler DCCallBackHandler;

		private DataManager()
		{
		}
		#endregion // Private Fields
		#region Helpers

		public static DMObject GetElement(int ElementID)
		{
			return Instance.Factory.GetElement(ElementID);
		}

		/// <summary>
		/// Like GetElement, but an element that the container does not hold gives null instead of
		/// a DMException.
		/// </summary>
		public static DMObject GetElementWithoutException(int ElementID)
		{
			try
			{
				return GetElement(ElementID);
			}
			catch (DMException)
			{
				return null;
			}
		}

		/// <summary>
		/// The element as the wanted wrapper type; null (and the element disposed) when it is of
		/// another type.
		/// </summary>
		public static T GetElementAs<T>(int ElementID) where T : DMObject
		{
			DMObject obj = GetElement(ElementID);
			T element = obj as T;
			if (obj != null && element == null)
			{
				obj.Dispose();
			}
			return element;
		}

		public static DMImage RetrieveImage (int ID)
		{
			DMImage image = null;
			// Ids of zero or below return null without asking the container.
			if (ID > 0)
			{
				try 
				{
					DMObject obj = GetElement(ID);
					image = obj as DMImage;
					// An element of another type is disposed here because the caller only receives
					// null.
					if (obj != null && image == null)
					{ // i.e. if the object retrieved is NOT the correct type
						obj.Dispose();
					}
				}
				catch (DMException dm)
				{ // retrieved object doesn't exist in the container
					DebugTracer dt = new DebugTracer();
					dt.Write(dm);
					dt.Trace();
				}
			}
			return image;
		}

		public static DMImage RetrieveImage (int ID, int MinimumNrOfDims)
		{
			DMImage image = RetrieveImage(ID);
			if (image == null)
			{
				return null;
			}
			DMImageDescription desc = image.GetImageDescription();
			// A too-flat image is disposed before null is returned, so the caller has nothing to
			// release. A minimum of 0 accepts every image.
			if (desc.NumberOfDimensions < MinimumNrOfDims)
			{
				((DMObject)image).Dispose();
				return null;
			}
			return image;
		}

		/// <summary>
		/// Find out if a specific open experiment exists in the DM or not.
		/// </summary>
		/// <param name="Name">Path of the experiment</param>
		/// <returns></returns>
		public bool IsExperimentOpen(string Name)
		{
			if(DataContainer==null)
			{
				throw new Exception("Data Manager not initialized");
			}
			DMObject parent = Instance.Factory.GetElement(1);
			if(parent == null)
			{
				return true;
			}
			int NrOfExperiments = parent.GetNumberOfChildren();
			// The paths are compared case-insensitively, so "C:\A.lif" matches "c:\a.lif".
			string lo_Name = Name.ToLower();
			for(int i=NrOfExperiments-1; i>=0; i--)
			{
				DMObject child = parent.GetChild(i);
				if(child is DMExperiment)
				{
					DMExperiment exp = (DMExperiment)child;
					if(lo_Name.CompareTo(exp.GetPath().ToLower()) == 0)
					{ // match found
						return true;
					}
				}
			}
			return false;
		}
		#endregion Helpers
	} // DataManager class

} // namespace
