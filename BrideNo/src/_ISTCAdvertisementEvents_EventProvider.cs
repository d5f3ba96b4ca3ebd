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
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}
		#endregion

		#region _ISTCAdvertisementEvents_Event Interface
		#region add_Updated
		/// <summary>
		/// Subscribes a handler to the Updated event.
		/// </summary>
		public void add_Updated(_ISTCAdvertisementEvents_UpdatedEventHandler handler)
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
				sinkHelper.m_UpdatedDelegate = handler;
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
		public void remove_Updated(_ISTCAdvertisementEvents_UpdatedEventHandler handler)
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
						if ((sinkHelper.m_UpdatedDelegate != null) && (sinkHelper.m_UpdatedDelegate.Equals(handler)))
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
		public void add_Removed(_ISTCAdvertisementEvents_RemovedEventHandler handler)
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
				sinkHelper.m_RemovedDelegate = handler;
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
		public void remove_Removed(_ISTCAdvertisementEvents_RemovedEventHandler handler)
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
						if ((sinkHelper.m_RemovedDelegate != null) && (sinkHelper.m_RemovedDelegate.Equals(handler)))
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
