/*
 * User opt-in choices for SMS, push, email and GPS tracking, each held as a string.
 */
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class OptInPreferences
	{
		public string OptInSms { get; set; }
		
		public string OptInPush { get; set; }


		public string OptInEmail { get; set; }


		public string OptInGpsTracking { get; set; }
	}
}
