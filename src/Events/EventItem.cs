/*
 * Pairs an event identifier with an optional payload object; the one-argument constructor leaves
 * Data null, and neither value changes after construction.
 */
using DUCX.Constants;

namespace DUCX.Events
{
	public class EventItem
	{
		private eEVENT_ID prvEventID;
		private object prvObject = null;

		public EventItem (eEVENT_ID EventID)
		{
			prvEventID = EventID;
			prvObject = null;
		}

		public EventItem (eEVENT_ID EventID, object _data)
		{
			prvEventID = EventID;
			prvObject = _data;
		}

		public eEVENT_ID Id {
			get {
				return prvEventID;
			}
		}

		public object Data {
			get {
				return prvObject;
			}
		}
	}
}
