/*
 * Keeps an auto-reset new-item event and a manual-reset exit event together. EventArray holds them
 * at indexes 0 and 1, so the index returned by WaitHandle.WaitAny shows which was set.
 */
using System.Threading;

namespace DUCX.Events
{
    class SyncEvents
    {
        private EventWaitHandle _newItemEvent;
        private EventWaitHandle _exitThreadEvent;
        private WaitHandle[] _eventArray;

        public SyncEvents()
        {
            // Auto-reset lets one wait through per Set; manual-reset stays set, so every waiter
            // sees exit.
            _newItemEvent = new AutoResetEvent(false);
            _exitThreadEvent = new ManualResetEvent(false);
            _eventArray = new WaitHandle[2];
            _eventArray[0] = _newItemEvent;
            _eventArray[1] = _exitThreadEvent;
        }
        public EventWaitHandle ExitThreadEvent
        {
            get { return _exitThreadEvent; }
        }
        public EventWaitHandle NewItemEvent
        {
            get { return _newItemEvent; }
        }
        public WaitHandle[] EventArray
        {
            get { return _eventArray; }
        }
    }

}
