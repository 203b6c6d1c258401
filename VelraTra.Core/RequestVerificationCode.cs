/*
 * RequestVerificationCode asks for a code for a phone number within a system. VerificationCode
 * carries the phone, the code, a message and any error codes.
 */
using VelraTra.Core.Models;
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class RequestVerificationCode : ModelBase
	{
		public string PhoneNumber { get; set; }
		public string SystemId { get; set; }
	}

	public class VerificationCode
	{
		public string PhoneNumber { get; set; }
		public string Code { get; set; }
		public string Message { get; set; }

		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
