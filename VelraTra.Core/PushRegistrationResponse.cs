/*
 * Push registration result with success flag, registration token, message and error codes; its
 * auto-properties raise no ModelBase change events.
 */
using VelraTra.Core.Models;
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class PushRegistrationResponse : ModelBase
	{
		public bool IsSuccess { get; set; }
		public string RegistrationToken { get; set; }
		public string Message { get; set; }

		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}

}
