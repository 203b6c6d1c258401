/*
 * Result of an account deletion: the user id, an optional typed DeleteError, and any error codes.
 */
using VelraTra.Core.Models;
using System.Text.Json.Serialization;

namespace VelraTra.Core
{
	public class DeleteUserResponse
	{
		public DeleteUserAccountErrors? DeleteError { get; set; }
		public int UserId { get; set; }

		public ErrorItem[] ErrorList { get; set; }
		public class ErrorItem
		{
			public string ErrorCode { get; set; }
		}
	}
}
