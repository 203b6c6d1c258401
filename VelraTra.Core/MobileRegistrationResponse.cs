/*
 * Registration outcome: a RegistrationStatus value plus any error codes in ErrorList.
 */
using VelraTra.Core.Models;
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class MobileRegistrationResponse
	{
		public RegistrationStatus RegistrationStatus { get; set; }
		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
