/*
 * Extra rider name plus optional EULA acceptance time, used by registration and membership
 * requests.
 */
namespace VelraTra.Core
{
	public class MobileRegistrationAdditionalRiderModel
	{
		public string AdditionalRiderName { get; set; }
		public DateTime? EulaTimestamp { get; set; }
	}
}
