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

	#region _ISTCCloudAuthorizerEvents_EventProvider
	/// <summary>
	/// Class that provides the core event functionality.
	/// </summary>
	internal sealed partial class _ISTCCloudAuthorizerEvents_EventProvider : _ISTCCloudAuthorizerEvents_Event, IDisposable
	{
		#region Init
		/// <summary>
		/// Initialize default event provider.
		/// </summary>
		private void Init()
		{
			// Looks up the connection point for the source interface with this GUID. Every event
			// of this class shares the one connection point found here.
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			Guid tmpguid = new Guid(0x18667691, 0x22B3, 0x434C, 0xAA, 0x34, 0x2B, 0x3B, 0x5B, 0x31, 0x86, 0xB9);
			// If FindConnectionPoint throws, neither field is assigned, so the next add calls Init
			// again.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpguid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			// The list is created only here, together with the connection point, so both fields
			// are null or both are set.
			m_aEventSinkHelpers = new ArrayList();
		}
		#endregion

		#region _ISTCCloudAuthorizerEvents_Event Interface
		#region add_CloudURLUpdate
		/// <summary>
		/// Subscribes a handler to the CloudURLUpdate event.
		/// </summary>
		public void add_CloudURLUpdate(_ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler progressDelegate)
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

				// Each add gets its own sink and its own Advise cookie. Adding the same delegate
				// twice advises twice and needs two removes.
				_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = new _ISTCCloudAuthorizerEvents_SinkHelper();
				int tmp;
				// Advise runs before the helper is stored. If it throws, nothing is added to the
				// list, and the finally still releases the lock.
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_CloudURLUpdateDelegate = progressDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_CloudURLUpdate
		/// <summary>
		/// Unsubscribes a handler from the CloudURLUpdate event.
		/// </summary>
		public void remove_CloudURLUpdate(_ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler progressDelegate)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				// A null list means nothing was subscribed yet, or the last handler was already
				// removed. In that case removal does nothing.
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before RemoveAt. The loop breaks right after removing, so
					// the shifted indices are never read.
					int cnt = m_aEventSinkHelpers.Count;
					for (int index = 0; index < cnt; index++)
					{
						_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = (_ISTCCloudAuthorizerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Delegate.Equals compares target and method, so a separately created
						// delegate for the same method and instance still matches. Only the first
						// matching helper is removed per call. A handler that was never added
						// leaves everything unchanged.
						if ((sinkHelper.m_CloudURLUpdateDelegate != null) && (sinkHelper.m_CloudURLUpdateDelegate.Equals(progressDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// The helper leaves the list before Unadvise. If Unadvise throws, the
							// teardown below is skipped and the exception passes out through the
							// finally.
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// cnt is the count before removal, so one means the list is now empty.
							// With two helpers, cnt is 2 and the connection point stays open for
							// the other one.
							if (cnt <= 1)
							{
								// Releasing and nulling both fields makes the next add call Init
								// again for a fresh connection point.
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

		#region add_AuthorizationUpdate
		/// <summary>
		/// Subscribes a handler to the AuthorizationUpdate event.
		/// </summary>
		public void add_AuthorizationUpdate(_ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler progressDelegate)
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

				// This helper carries only the AuthorizationUpdate delegate. Its other delegate
				// fields stay null, which is why removal checks for null before Equals.
				_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = new _ISTCCloudAuthorizerEvents_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_AuthorizationUpdateDelegate = progressDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_AuthorizationUpdate
		/// <summary>
		/// Unsubscribes a handler from the AuthorizationUpdate event.
		/// </summary>
		public void remove_AuthorizationUpdate(_ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler progressDelegate)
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
						_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = (_ISTCCloudAuthorizerEvents_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_AuthorizationUpdateDelegate != null) && (sinkHelper.m_AuthorizationUpdateDelegate.Equals(progressDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// One means this was the last helper of any event on this interface,
							// not just the last AuthorizationUpdate handler.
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

		#region add_RegistrationStatusChanged
		/// <summary>
		/// Subscribes a handler to the RegistrationStatusChanged event.
		/// </summary>
		public void add_RegistrationStatusChanged(_ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler progressDelegate)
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

				// This sets only the RegistrationStatusChanged delegate. The sink shares the
				// connection point and the list with the other two events.
				_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = new _ISTCCloudAuthorizerEvents_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_RegistrationStatusChangedDelegate = progressDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_RegistrationStatusChanged
		/// <summary>
		/// Unsubscribes a handler from the RegistrationStatusChanged event.
		/// </summary>
		public void remove_RegistrationStatusChanged(_ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler progressDelegate)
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
						_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper = (_ISTCCloudAuthorizerEvents_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_RegistrationStatusChangedDelegate != null) && (sinkHelper.m_RegistrationStatusChangedDelegate.Equals(progressDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// Teardown depends on the total count across all three events, so
							// removing the last RegistrationStatusChanged handler keeps the
							// connection point while others remain.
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
		public _ISTCCloudAuthorizerEvents_EventProvider(object connectionPointContainer)
		{
			// The cast throws InvalidCastException here if the object is not a connection point
			// container. Nothing else happens until the first add.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Runs the finalization cleanup and suppresses later finalization.
		/// </summary>
		public void Dispose()
		{
			// Cleanup runs before SuppressFinalize, so if it throws, the object stays registered
			// for finalization.
			typeof(_ISTCCloudAuthorizerEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);

			// Tell the GC not to finalize as we've already done this.
			GC.SuppressFinalize(this);
		}
		#endregion

		/// <summary>
		/// Kept for the provider's lifetime, because Init reads it again after the last handler is
		/// removed.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per add call, each advised on m_ConnectionPoint. It is null
		/// whenever m_ConnectionPoint is null.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}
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
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			m_aEventSinkHelpers = new ArrayList();
		}
		#endregion

		#region _ISTCGadget2Events_Event Interface
		#region add_HandleInvitationRequest
		/// <summary>
		/// Subscribes a handler to the HandleInvitationRequest event.
		/// </summary>
		public void add_HandleInvitationRequest(_ISTCGadget2Events_HandleInvitationRequestEventHandler progressDelegate)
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
				sinkHelper.m_HandleInvitationRequestDelegate = progressDelegate;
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
		public void remove_HandleInvitationRequest(_ISTCGadget2Events_HandleInvitationRequestEventHandler progressDelegate)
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
						if ((sinkHelper.m_HandleInvitationRequestDelegate != null) && (sinkHelper.m_HandleInvitationRequestDelegate.Equals(progressDelegate)))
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
		public void add_InviteStatusUpdate(_ISTCGadget2Events_InviteStatusUpdateEventHandler progressDelegate)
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
				sinkHelper.m_InviteStatusUpdateDelegate = progressDelegate;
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
		public void remove_InviteStatusUpdate(_ISTCGadget2Events_InviteStatusUpdateEventHandler progressDelegate)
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
						if ((sinkHelper.m_InviteStatusUpdateDelegate != null) && (sinkHelper.m_InviteStatusUpdateDelegate.Equals(progressDelegate)))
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
		public void add_InviteComplete(_ISTCGadget2Events_InviteCompleteEventHandler progressDelegate)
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
				sinkHelper.m_InviteCompleteDelegate = progressDelegate;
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
		public void remove_InviteComplete(_ISTCGadget2Events_InviteCompleteEventHandler progressDelegate)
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
						if ((sinkHelper.m_InviteCompleteDelegate != null) && (sinkHelper.m_InviteCompleteDelegate.Equals(progressDelegate)))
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

	#region _ISTCAdvertisementEvents_EventProvider
	/// <summary>
	/// Class that provides the core event functionality.
	/// </summary>
	internal sealed partial class _ISTCAdvertisementEvents_EventProvider : _ISTCAdvertisementEvents_Event, IDisposable
	{
		#region Init
		/// <summary>
		/// Initialize default event provider.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// This GUID selects the advertisement source interface, which both Updated and Removed
			// share.
			Guid tmpguid = new Guid(0x962FA5BC, 0xDB04, 0x4C19, 0xAE, 0x11, 0xA4, 0x20, 0x47, 0xE1, 0x45, 0x12);
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpguid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			m_aEventSinkHelpers = new ArrayList();
		}
		#endregion

		#region _ISTCAdvertisementEvents_Event Interface
		#region add_Updated
		/// <summary>
		/// Subscribes a handler to the Updated event.
		/// </summary>
		public void add_Updated(_ISTCAdvertisementEvents_UpdatedEventHandler progressDelegate)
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

				// Each Updated subscription is its own sink with its own cookie. Only
				// m_UpdatedDelegate is set on it.
				_ISTCAdvertisementEvents_SinkHelper sinkHelper = new _ISTCAdvertisementEvents_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_UpdatedDelegate = progressDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_Updated
		/// <summary>
		/// Unsubscribes a handler from the Updated event.
		/// </summary>
		public void remove_Updated(_ISTCAdvertisementEvents_UpdatedEventHandler progressDelegate)
		{
			//  Acquire lock on object to ensure thread synchronization.
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before RemoveAt. The break right after removal keeps the
					// loop off the shifted entries.
					int cnt = m_aEventSinkHelpers.Count;
					for (int index = 0; index < cnt; index++)
					{
						_ISTCAdvertisementEvents_SinkHelper sinkHelper = (_ISTCAdvertisementEvents_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_UpdatedDelegate != null) && (sinkHelper.m_UpdatedDelegate.Equals(progressDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// One means this was the only helper left for either event, so the
							// list is now empty.
							if (cnt <= 1)
							{
								// Nulling both fields together keeps the pair invariant, and the
								// next add runs Init again.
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

		#region add_Removed
		/// <summary>
		/// Subscribes a handler to the Removed event.
		/// </summary>
		public void add_Removed(_ISTCAdvertisementEvents_RemovedEventHandler progressDelegate)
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

				// This sets only the Removed delegate. The sink shares the connection point with
				// Updated subscriptions.
				_ISTCAdvertisementEvents_SinkHelper sinkHelper = new _ISTCAdvertisementEvents_SinkHelper();
				int tmp;
				m_ConnectionPoint.Advise(sinkHelper, out tmp);
				sinkHelper.m_dwCookie = tmp;
				sinkHelper.m_RemovedDelegate = progressDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				//  Release the lock on the current object.
				Monitor.Exit(this);
			}
		}

		#endregion

		#region remove_Removed
		/// <summary>
		/// Unsubscribes a handler from the Removed event.
		/// </summary>
		public void remove_Removed(_ISTCAdvertisementEvents_RemovedEventHandler progressDelegate)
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
						_ISTCAdvertisementEvents_SinkHelper sinkHelper = (_ISTCAdvertisementEvents_SinkHelper)m_aEventSinkHelpers[index];
						if ((sinkHelper.m_RemovedDelegate != null) && (sinkHelper.m_RemovedDelegate.Equals(progressDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// Removing the last Removed handler keeps the connection point open
							// while any Updated handler remains.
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
		public _ISTCAdvertisementEvents_EventProvider(object connectionPointContainer)
		{
			// Throws InvalidCastException at construction if the object is not a connection point
			// container.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Runs the finalization cleanup and suppresses later finalization.
		/// </summary>
		public void Dispose()
		{
			// Cleanup runs before SuppressFinalize, so if it throws, the object stays registered
			// for finalization.
			typeof(_ISTCAdvertisementEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);

			// Tell the GC not to finalize as we've already done this.
			GC.SuppressFinalize(this);
		}
		#endregion

		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Null exactly when m_ConnectionPoint is null. Otherwise it holds one advised helper per
		/// add call.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}
	#endregion
}
