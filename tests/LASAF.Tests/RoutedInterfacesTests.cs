using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Xunit;
using CommonDataStructures;
using LMSRoutedInterfacesWrapper;

namespace LASAF.Tests
{
	/// <summary>
	/// The links to other programs: the dye database window that the spectral database page embeds.
	/// </summary>
	public class RoutedInterfacesTests
	{
		/// <summary>
		/// The main window of a dye database program, as it publishes it.
		/// </summary>
		private sealed class DyeDatabaseWindow : MarshalByRefObject, IWindow
		{
			public IntPtr Parent;

			public bool IsParentWindow(IntPtr hWndParent) { return Parent == hWndParent; }
			public void SetParentOfMainWindowHwnd(IntPtr hWndParent) { Parent = hWndParent; }
			public void SetWindowPos(IntPtr hWndInsertAfter, int X, int Y, int Width, int Height, uint Flags) { }
			public void SetAsTopWindow() { }
			public void ShowWindow(bool bShow) { }
		}

		[Fact]
		public void TheDyeDatabaseWindowIsReachedOnlyWhileItsProgramAnswers()
		{
			SpectralDataBaseManager Manager = SpectralDataBaseManager.Instance;
			// No dye database program runs: no window, so the page keeps its own controls.
			Manager.RequestDyeDBAccess();
			Assert.Null(Manager.DyeDatabaseWnd);

			IpcServerChannel Channel = new IpcServerChannel("DyeDatabase test", "DyeDatabase");
			ChannelServices.RegisterChannel(Channel, false);
			DyeDatabaseWindow Window = new DyeDatabaseWindow();
			RemotingServices.Marshal(Window, "DyeDatabase");
			try
			{
				Manager.RequestDyeDBAccess();
				Assert.NotNull(Manager.DyeDatabaseWnd);
				Manager.DyeDatabaseWnd.SetParentOfMainWindowHwnd((IntPtr)42);
				Assert.True(Manager.DyeDatabaseWnd.IsParentWindow((IntPtr)42));
			}
			finally
			{
				RemotingServices.Disconnect(Window);
				ChannelServices.UnregisterChannel(Channel);
			}

			// The program has gone: the link is dropped.
			Manager.RequestDyeDBAccess();
			Assert.Null(Manager.DyeDatabaseWnd);
		}
	}
}
