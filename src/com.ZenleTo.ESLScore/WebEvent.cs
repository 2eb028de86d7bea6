/*
 * Holds one event's id, name, location and start and end dates as settable properties.
 */
using System;

namespace com.ZenleTo.ESLScore {
	public class WebEvent {
		public int EventId { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public string EventName { get; set; }
		public string Location { get; set; }
	}
}
