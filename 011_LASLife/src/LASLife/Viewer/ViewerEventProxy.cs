/*
 * Forwards WinForms events of one associated control to registered decorator objects. Each
 * incoming event maps to an event ID and an event set. If some decorator has locked that event ID,
 * only that decorator receives it; otherwise every decorator registered in the set receives it, in
 * registration order. Decorators register per set through flag values and are unregistered and
 * unlocked automatically when they raise Disposed. Dispose detaches every handler and disposes the
 * decorators handed over with AssumeOwnershipOf. A right mouse-up also rebuilds and shows the
 * control's context menu from the decorators.
 */
namespace LASLife.Viewer {
  using System;
  using System.Collections;
  using System.Windows.Forms;
  using System.Drawing;

  using LASLife.Viewer.Decorator;

  using VelmeTro.GUI;
  using VelmeTro.SubControls;


  public class ViewerEventProxy {
    private Control m_AssociatedControl;
    /// <summary>
    /// Decorators whose lifetime belongs to this proxy; they are disposed only in Dispose and are
    /// not registered for events by being listed here.
    /// </summary>
    private ArrayList m_OwnedListeners = new ArrayList();
    /// <summary>
    /// Maps an EDecoratorEvent value to the single decorator that has locked it.
    /// </summary>
    private Hashtable m_ExclusiveEventListeners = new Hashtable();
    /// <summary>
    /// Maps each EDecoratorEventSet value to an ArrayList of decorators; the constructor fills one
    /// list per enum value, so lookups by set ID never return null.
    /// </summary>
    private Hashtable m_EventSetListeners = new Hashtable();
    /// <summary>
    /// Enum values are enumerated once and reused whenever flag arguments are split into single
    /// IDs.
    /// </summary>
    private Array m_AllEventSetIDs = Enum.GetValues(typeof(EDecoratorEventSet));
    private Array m_AllEventIDs = Enum.GetValues(typeof(EDecoratorEvent));

    #region Constructor/destructor
    public ViewerEventProxy(Control associatedControl) {
      m_AssociatedControl = associatedControl;
      ConnectAssociatedControl();
      foreach (EDecoratorEventSet iEventSetID in m_AllEventSetIDs) {
        m_EventSetListeners[iEventSetID] = new ArrayList();
      }
    }

    /// <summary>
    /// The ten standard control events are always hooked; DecoratorPaint only for
    /// IViewerDecoratable controls, and the two rectangle events only for ViewerDisplayImage
    /// controls.
    /// </summary>
    void ConnectAssociatedControl() {
      if (m_AssociatedControl != null) {
        m_AssociatedControl.Click += new EventHandler(OnClick);
        m_AssociatedControl.DoubleClick += new EventHandler(OnDoubleClick);
        m_AssociatedControl.Enter += new EventHandler(OnEnter);
        m_AssociatedControl.Leave += new EventHandler(OnLeave);
        m_AssociatedControl.Resize += new EventHandler(OnResize);
        m_AssociatedControl.MouseDown += new MouseEventHandler(OnMouseDown);
        m_AssociatedControl.MouseMove += new MouseEventHandler(OnMouseMove);
        m_AssociatedControl.MouseUp += new MouseEventHandler(OnMouseUp);
        m_AssociatedControl.KeyDown += new KeyEventHandler(OnKeyDown);
        m_AssociatedControl.KeyUp += new KeyEventHandler(OnKeyUp);
        if (m_AssociatedControl is IViewerDecoratable) {
          ((IViewerDecoratable)m_AssociatedControl).DecoratorPaint += new DecoratorPaintHandler(OnDecoratorPaint);
        }
        if (m_AssociatedControl is ViewerDisplayImage) {
          ((ViewerDisplayImage)m_AssociatedControl).VisibleRectChanged += new VisibleRectChangedHandler(OnVisibleRectChanged);
          ((ViewerDisplayImage)m_AssociatedControl).VirtualRectChanged += new VirtualRectChangedHandler(OnVirtualRectChanged);
        }
      }
    }

    /// <summary>
    /// Disposed handlers are detached before the owned decorators are disposed. As a result,
    /// disposing them does not call OnDecoratorDisposed back into the tables just cleared. A
    /// decorator listed in several sets has one handler detached per set.
    /// </summary>
    public void Dispose() {
      // Clean up all memory pertaining to the decorators
      foreach (BDecorator iDecorator in m_ExclusiveEventListeners.Values) {
        iDecorator.Disposed -= new System.EventHandler(this.OnDecoratorDisposed);
      }
      m_ExclusiveEventListeners.Clear();
      foreach (ArrayList iEventSetListeners in m_EventSetListeners.Values) {
        foreach (BDecorator iDecorator in iEventSetListeners) {
          iDecorator.Disposed -= new System.EventHandler(this.OnDecoratorDisposed);
        }
        iEventSetListeners.Clear();
      }
      m_EventSetListeners.Clear();
      // Unconnect the control - this is necessary if the control is not going to be freed as well
      DisconnectAssociatedControl();
      // Dispose all "owned" decorator - those who are owned by this EventProxy
      foreach (BDecorator iDecorator in m_OwnedListeners) {
        iDecorator.Dispose();
      }
      m_OwnedListeners.Clear();
      m_ExclusiveEventListeners.Clear();
      m_AssociatedControl = null;
    }

    /// <summary>
    /// Removing through new delegate instances works because delegate equality compares target and
    /// method.
    /// </summary>
    void DisconnectAssociatedControl() {
      if (m_AssociatedControl != null) {
        m_AssociatedControl.Click -= new EventHandler(OnClick);
        m_AssociatedControl.DoubleClick -= new EventHandler(OnDoubleClick);
        m_AssociatedControl.Enter -= new EventHandler(OnEnter);
        m_AssociatedControl.Leave -= new EventHandler(OnLeave);
        m_AssociatedControl.Resize -= new EventHandler(OnResize);
        m_AssociatedControl.MouseDown -= new MouseEventHandler(OnMouseDown);
        m_AssociatedControl.MouseMove -= new MouseEventHandler(OnMouseMove);
        m_AssociatedControl.MouseUp -= new MouseEventHandler(OnMouseUp);
        m_AssociatedControl.KeyDown -= new KeyEventHandler(OnKeyDown);
        m_AssociatedControl.KeyUp -= new KeyEventHandler(OnKeyUp);
        if (m_AssociatedControl is IViewerDecoratable) {
          ((IViewerDecoratable)m_AssociatedControl).DecoratorPaint -= new DecoratorPaintHandler(OnDecoratorPaint);
        }
        if (m_AssociatedControl is ViewerDisplayImage) {
          ((ViewerDisplayImage)m_AssociatedControl).VisibleRectChanged -= new VisibleRectChangedHandler(OnVisibleRectChanged);
          ((ViewerDisplayImage)m_AssociatedControl).VirtualRectChanged -= new VirtualRectChangedHandler(OnVirtualRectChanged);
        }
      }
    }
    #endregion

    #region Decorator management
    public void AssumeOwnershipOf(BDecorator decorator) {
      m_OwnedListeners.Add(decorator);
    }

    /// <summary>
    /// Each flag bit in eventSetID adds the decorator to that set's list once. A Disposed handler
    /// is attached for every set it is newly added to, so registering the same decorator twice for
    /// one set changes nothing.
    /// </summary>
    public void RegisterDecoratorWithEventSet(BDecorator decorator, EDecoratorEventSet eventSetID) {
      foreach (EDecoratorEventSet iEventSetID in m_AllEventSetIDs) {
        if ((eventSetID & iEventSetID) != (EDecoratorEventSet)0) {
          if (!((ArrayList)m_EventSetListeners[iEventSetID]).Contains(decorator)) {
            ((ArrayList)m_EventSetListeners[iEventSetID]).Add(decorator);
            decorator.Disposed += new System.EventHandler(this.OnDecoratorDisposed);
          }
        }
      }
    }

    public void Unregister(BDecorator decorator) {
      foreach (EDecoratorEventSet iEventSetID in m_AllEventSetIDs) {
        ((ArrayList)m_EventSetListeners[iEventSetID]).Remove(decorator);
        // Registration may attach one Disposed handler per set, so one is detached per set;
        // detaching one that is not attached does nothing.
        decorator.Disposed -= new System.EventHandler(this.OnDecoratorDisposed);
      }
      m_ExclusiveEventListeners.Remove(decorator);
    }

    /// <summary>
    /// For each bit in eventIDs the decorator becomes the exclusive receiver, replacing any earlier
    /// lock holder of that event.
    /// </summary>
    public void LockEvents(EDecoratorEvent eventIDs, BDecorator decorator) {
      foreach (EDecoratorEvent iEventID in m_AllEventIDs) {
        if ((eventIDs & iEventID) != (EDecoratorEvent)0) {
          m_ExclusiveEventListeners[iEventID] = decorator;
        }
      }
    }

    /// <summary>
    /// Matching keys are collected first and removed afterwards, because a Hashtable cannot be
    /// modified while its keys are being enumerated.
    /// </summary>
    public void UnlockEvents(BDecorator decorator) {
      ArrayList listedEvents = new ArrayList();
      foreach (EDecoratorEvent iEventID in m_ExclusiveEventListeners.Keys) {
        if (m_ExclusiveEventListeners[iEventID] == decorator) {
          listedEvents.Add(iEventID);
        }
      }
      foreach (EDecoratorEvent iRemovableEventID in listedEvents) {
        m_ExclusiveEventListeners.Remove(iRemovableEventID);
      }
    }
    #endregion

    #region Event forwarding to decorators
    /// <summary>
    /// An exclusive lock overrides the set. Example: if decorator A locked eMouseDown, only A gets
    /// MouseDown even though B is in the eMouse list. The set list is cloned so a decorator may
    /// register or unregister during dispatch without breaking the caller's foreach.
    /// </summary>
    private ArrayList GetRelevantListeners(EDecoratorEvent eventID, EDecoratorEventSet eventSetID) {
      ArrayList listener = null;
      if (m_ExclusiveEventListeners.Contains(eventID)) {
        // create a temporary listener array from the exclusive listeners
        listener = new ArrayList();
        listener.Add(m_ExclusiveEventListeners[eventID]);
      }
      else {
        // use standard listener set management
        listener = (ArrayList)((ArrayList)m_EventSetListeners[eventSetID]).Clone();
      }
      return listener;
    }

    /// <summary>
    /// Click, double-click and mouse moves go to the eMouse set, Enter and Leave to eFocus, keys to
    /// eKeyboard.
    /// </summary>
    protected void OnClick(object sender, System.EventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eClick, EDecoratorEventSet.eMouse);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnClick(sender, e);
      }
    }

    protected void OnDoubleClick(object sender, System.EventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eDoubleClick, EDecoratorEventSet.eMouse);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnDoubleClick(sender, e);
      }
    }

    protected void OnEnter(object sender, System.EventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eEnter, EDecoratorEventSet.eFocus);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnEnter(sender, e);
      }
    }

    protected void OnLeave(object sender, System.EventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eLeave, EDecoratorEventSet.eFocus);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnLeave(sender, e);
      }
	  }

    /// <summary>
    /// Resize belongs to the ePainting set, together with decorator painting and the rectangle
    /// changes.
    /// </summary>
    protected void OnResize(object sender, System.EventArgs e) {
			ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eResize, EDecoratorEventSet.ePainting);
			 foreach (BDecorator iDecorator in decoratorList) {
				iDecorator.OnResize(sender, e);
			}
	  }

    protected void OnDecoratorPaint(object sender, System.Drawing.Graphics g) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eDecoratorPaint, EDecoratorEventSet.ePainting);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnDecoratorPaint(sender, g);
      }
    }

    protected void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eMouseDown, EDecoratorEventSet.eMouse);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnMouseDown(sender, e);
      }
    }

    protected void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eMouseMove, EDecoratorEventSet.eMouse);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnMouseMove(sender, e);
      }
    }

    /// <summary>
    /// The ordinary MouseUp handlers run before the context menu is built.
    /// </summary>
    protected void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eMouseUp, EDecoratorEventSet.eMouse);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnMouseUp(sender, e);
      }
      // Create the context menu if applicable
      if (e.Button == MouseButtons.Right && m_AssociatedControl is IViewerContextMenuOwner) {
        // Contributors are looked up by the eContextMenu event ID within the eMouse set. Old menu
        // commands are disposed and cleared on every right-click. The menu is shown at the cursor,
        // in client coordinates, only if some decorator added a command.
        decoratorList = GetRelevantListeners(EDecoratorEvent.eContextMenu, EDecoratorEventSet.eMouse);
        RALVONOContextMenu contextMenu = (m_AssociatedControl as IViewerContextMenuOwner).CustomContextMenu;
        // DISPOSE of all the contained MenuCommand objects
        foreach (MenuCommand iMenuCommand in contextMenu.MenuCommands) {
          iMenuCommand.Dispose();
        }
        contextMenu.MenuCommands.Clear();
        foreach (BDecorator iDecorator in decoratorList) {
          iDecorator.FillContextMenu(contextMenu);
        }
        if (contextMenu.MenuCommands.Count > 0) {
          contextMenu.Show(m_AssociatedControl, m_AssociatedControl.PointToClient(System.Windows.Forms.Control.MousePosition));
        }
      }
    }

    protected void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eKeyDown, EDecoratorEventSet.eKeyboard);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnKeyDown(sender, e);
      }
    }

    protected void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eKeyUp, EDecoratorEventSet.eKeyboard);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnKeyUp(sender, e);
      }
    }

    /// <summary>
    /// These two rectangle events arrive only when the associated control is a ViewerDisplayImage.
    /// </summary>
    protected void OnVisibleRectChanged(object sender, System.Drawing.Rectangle visibleRect) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eVisibleRectChanged, EDecoratorEventSet.ePainting);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnVisibleRectChanged(sender, visibleRect);
      }
    }

    protected void OnVirtualRectChanged(object sender, System.Drawing.Rectangle virtualRect) {
      ArrayList decoratorList = GetRelevantListeners(EDecoratorEvent.eVirtualRectChanged, EDecoratorEventSet.ePainting);
      foreach (BDecorator iDecorator in decoratorList) {
        iDecorator.OnVirtualRectChanged(sender, virtualRect);
      }
    }

    /// <summary>
    /// Removes a disposed decorator from every set and releases its locks so it receives no further
    /// events.
    /// </summary>
    private void OnDecoratorDisposed(object sender, System.EventArgs e) {
      Unregister((BDecorator)sender);
      UnlockEvents((BDecorator)sender);
    }
    #endregion
  }
}
