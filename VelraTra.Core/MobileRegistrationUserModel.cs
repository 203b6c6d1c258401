/*
 * Account details sent at sign-up: password, name, contact, address and checkout PIN. AcceptedEula
 * is nullable, so a missing value stays distinct from an explicit false.
 */
namespace VelraTra.Core
{
	public class MobileRegistrationUserModel
	{
		public string Password { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		public string ZipCode { get; set; }
		public bool? AcceptedEula { get; set; }
		public string CheckoutPin { get; set; }
		public string AddressStreet { get; set; }
		public string AddressStreet2 { get; set; }
		public string AddressCity { get; set; }
		public string AddressState { get; set; }
	}
}
