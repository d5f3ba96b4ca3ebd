namespace BrideNo
{
	#region Use
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Threading;
	using Microsoft.Win32;
	#endregion

	#region _ISTCGadget2Events_EventProvider
	/// <summary>
	/// Class that provides the core event functionality.
	/// </summary>
	internal sealed partial class _ISTCGadget2Events_EventProvider : _ISTCGadget2Events_Event, IDisposable
	{
		#region Init
		/// <summary>
		/// Initialize default event provider.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// This GUID selects this class's own source interface, so this provider uses a
			// separate connection point from the other providers.
			Guid tmpguid = new Guid(0x9DB7A87E, 0xAC80, 0x48DA, 0xA9, 0x6A, 0xC5, 0xD4, 0x94, 0x02, 0xAE, 0xC5);
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpguid, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}
		#endregion

		#region _ISTCGadget2Events_Event Interface
		#region add_HandleInvitationRequest
		/// <summary>
		/// Subscribes a handler to the HandleInvitationRequest event.
		/// </summary>
		public void add_HandleInvitationRequest(_ISTCGadget2Events_HandleInvitationRequestEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				//  If init has not been called, call it.
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				// Each add gets its own advised sink carrying only the HandleInvitationRequest
				// delegate.
				_ISTCGadget2Events_SinkHelper sinkHelper = new _ISTCGadget2Events_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_HandleInvitationRequestDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_HandleInvitationRequest
		/// <summary>
		/// Unsubscribes a handler from the HandleInvitationRequest event.
		/// </summary>
		public void remove_HandleInvitationRequest(_ISTCGadget2Events_HandleInvitationRequestEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before RemoveAt, and the loop breaks after the first
					// match, so the shifted indices are never read.
					int cnt = m_aEventSinkHelpers.Count;
					for (int index = 0; index < cnt; index++)
					{
						_ISTCGadget2Events_SinkHelper sinkHelper = (_ISTCGadget2Events_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_HandleInvitationRequestDelegate != null) && (sinkHelper.m_HandleInvitationRequestDelegate.Equals(handler)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// cnt counts helpers for all three events before removal. One means
							// the list is now empty.
							if (cnt <= 1)
							{
								// The next add calls Init again for a fresh connection point.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region add_InviteStatusUpdate
		/// <summary>
		/// Subscribes a handler to the InviteStatusUpdate event.
		/// </summary>
		public void add_InviteStatusUpdate(_ISTCGadget2Events_InviteStatusUpdateEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				//  If init has not been called, call it.
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				// As in the other adds, Advise must succeed before the helper enters the list.
				_ISTCGadget2Events_SinkHelper sinkHelper = new _ISTCGadget2Events_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_InviteStatusUpdateDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_InviteStatusUpdate
		/// <summary>
		/// Unsubscribes a handler from the InviteStatusUpdate event.
		/// </summary>
		public void remove_InviteStatusUpdate(_ISTCGadget2Events_InviteStatusUpdateEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int index = 0; index < cnt; index++)
					{
						_ISTCGadget2Events_SinkHelper sinkHelper = (_ISTCGadget2Events_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_InviteStatusUpdateDelegate != null) && (sinkHelper.m_InviteStatusUpdateDelegate.Equals(handler)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// Teardown happens only when no helper for any event remains.
							if (cnt <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region add_InviteComplete
		/// <summary>
		/// Subscribes a handler to the InviteComplete event.
		/// </summary>
		public void add_InviteComplete(_ISTCGadget2Events_InviteCompleteEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				//  If init has not been called, call it.
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				// A repeated add of the same delegate creates a second sink and cookie, so the
				// handler is then raised once per add.
				_ISTCGadget2Events_SinkHelper sinkHelper = new _ISTCGadget2Events_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_InviteCompleteDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_InviteComplete
		/// <summary>
		/// Unsubscribes a handler from the InviteComplete event.
		/// </summary>
		public void remove_InviteComplete(_ISTCGadget2Events_InviteCompleteEventHandler handler)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int index = 0; index < cnt; index++)
					{
						_ISTCGadget2Events_SinkHelper sinkHelper = (_ISTCGadget2Events_SinkHelper)m_aEventSinkHelpers[index];
						// Matching uses Delegate.Equals, so an equal delegate built separately
						// also removes a subscription.
						if ((sinkHelper.m_InviteCompleteDelegate != null) && (sinkHelper.m_InviteCompleteDelegate.Equals(handler)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if (cnt <= 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion
		#endregion

		#region Constructor
		/// <summary>
		/// Small constructor. Assigns our connection point container.
		/// </summary>
		public _ISTCGadget2Events_EventProvider(object connectionPointContainer)
		{
			// The container is cast once here. The connection point is looked up lazily on the
			// first add.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Runs the finalization cleanup and suppresses later finalization.
		/// </summary>
		public void Dispose()
		{
			// Cleanup runs before SuppressFinalize, so a failure there leaves finalization
			// registered.
			typeof(_ISTCGadget2Events_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);

			// Tell the GC not to finalize as we've already done this.
			GC.SuppressFinalize(this);
		}
		#endregion

		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}
	#endregion
}
