/*
 * Design-time designer for a container control that keeps the container's ConfigItem collection in
 * step with the designer. Deleting a single item removes it from the collection, and deleting the
 * container removes and destroys every item. When a selection change finds that the primary
 * selection is one of the items, the selection is narrowed to that item alone. The items are also
 * reported as associated components. Handlers are attached in Initialize and detached in Dispose.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using VelmeTro.General;
using VelmeTro.GUI;


namespace VelmeTro.SubControls
{
	/// <summary>
	/// Description of ConfigItemControlDesigner.
	/// </summary>
	public class ConfigItemControlDesigner : ControlDesigner
	{
		RALVONOConfigItemContainer MyControl;

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// The designer works only on this container type, and any other component makes the
			// cast throw.
			MyControl = (RALVONOConfigItemContainer) component;

			ISelectionService selSvc = (ISelectionService) GetService(typeof(ISelectionService));
			IComponentChangeService ccSvc = (IComponentChangeService) GetService(typeof(IComponentChangeService));

			ccSvc.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving);
			selSvc.SelectionChanging += new EventHandler(OnSelectionChanging);
		}

		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{

			IComponentChangeService ccSvc = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			ConfigItem RemovedComponent;
			IDesignerHost host =  (IDesignerHost) GetService(typeof(IDesignerHost));

			if (e.Component is ConfigItem) // deletion of a single maglets
			{
				RemovedComponent = (ConfigItem) e.Component;
				if (MyControl.ConfigItemCollection.Contains(RemovedComponent))
				{
					// The Changing and Changed notifications around the removal tell the designer
					// host that the container was modified.
					ccSvc.OnComponentChanging(MyControl, null);
					MyControl.ConfigItemCollection.Remove(RemovedComponent);
					ccSvc.OnComponentChanged(MyControl, null, null, null);
				}
			}
			else // deletion of the whole collection
			{
				if (e.Component == MyControl)
				{
					// The loop runs backwards because items are removed as it goes, e.g. with 3
					// items it removes index 2, then 1, then 0.
					for (int i = MyControl.ConfigItemCollection.Count -1; i >= 0; i--)
					{ 	RemovedComponent = MyControl.ConfigItemCollection[i];
						ccSvc.OnComponentChanging(MyControl, null);
						MyControl.ConfigItemCollection.Remove(RemovedComponent);
						// Items are destroyed only here. In the single-item branch the designer is
						// already removing that component, so it is only dropped from the
						// collection.
						host.DestroyComponent(RemovedComponent);
						ccSvc.OnComponentChanged(MyControl, null, null, null);
					}

				}
			}
		}

		private void OnSelectionChanging(object sender, EventArgs e)
		{
			ISelectionService selSvc = (ISelectionService) GetService(typeof(ISelectionService));


			foreach (ConfigItem cItem in MyControl.ConfigItemCollection)
			{
				// When the primary selection is one of the items, the selection is reset to
				// contain only that item, as if it had been clicked.
				if (selSvc.PrimarySelection == cItem)
				{
					ArrayList selection = new ArrayList();
					selection.Add(cItem);  
					selSvc.SetSelectedComponents(selection, SelectionTypes.Click);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			ISelectionService selSvc = (ISelectionService) GetService(typeof(ISelectionService));
			IComponentChangeService ccSvc = (IComponentChangeService) GetService(typeof(IComponentChangeService));

			ccSvc.ComponentRemoving -= new ComponentEventHandler(OnComponentRemoving);
			// Only the selection service is null-checked before its handler is detached.
			if (selSvc != null)
				selSvc.SelectionChanging -= new EventHandler(OnSelectionChanging);
			base.Dispose(disposing);
		}

		public override ICollection AssociatedComponents
		{
			get
			{
				// The item collection is returned so the designer treats the items as belonging to
				// the container.
				return MyControl.ConfigItemCollection;
			}
		}

	
	}
}
