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
			m_ConnectionPoint = tmp;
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
		public void add_CloudURLUpdate(_ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler handler)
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
				sinkHelper.m_CloudURLUpdateDelegate = handler;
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
		public void remove_CloudURLUpdate(_ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler handler)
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
						if ((sinkHelper.m_CloudURLUpdateDelegate != null) && (sinkHelper.m_CloudURLUpdateDelegate.Equals(handler)))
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
		public void add_AuthorizationUpdate(_ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler handler)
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
				sinkHelper.m_AuthorizationUpdateDelegate = handler;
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
		public void remove_AuthorizationUpdate(_ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler handler)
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
						if ((sinkHelper.m_AuthorizationUpdateDelegate != null) && (sinkHelper.m_AuthorizationUpdateDelegate.Equals(handler)))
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
		public void add_RegistrationStatusChanged(_ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler handler)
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
				sinkHelper.m_RegistrationStatusChangedDelegate = handler;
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
		public void remove_RegistrationStatusChanged(_ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler handler)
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
						if ((sinkHelper.m_RegistrationStatusChangedDelegate != null) && (sinkHelper.m_RegistrationStatusChangedDelegate.Equals(handler)))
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
}
