/*
 * Result of removing a push registration: success flag, message and any error codes.
 */
namespace VelraTra.Core
{
	public class DeletePushRegistrationResponse
	{
		public bool IsSuccess { get; set; }
		public string Message { get; set; }
		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
