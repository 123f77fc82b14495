/*
 * Tears down the event provider's links to the component while holding the lock on the provider
 * object itself, so it excludes any other code that locks that object.
 */
namespace XSplitBroadcasterLib {
    internal sealed partial class _IXSplitBroadcasterEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink still listed and releases the connection point. Called by Dispose;
        /// like any finalizer it never throws.
        /// </summary>
#pragma warning disable CS0465 // called by Dispose; a destructor cannot be called directly
        public void Finalize()
#pragma warning restore CS0465
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    // The count is read once and entries are only read, not removed, so the list
                    // still holds every helper afterwards.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs even when the empty catch has swallowed a failed Unadvise, so the lock is
                // never left held.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
