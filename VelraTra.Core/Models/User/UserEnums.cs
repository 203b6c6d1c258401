using System.ComponentModel.DataAnnotations;

namespace VelraTra.Core.Models.User
{
	/// <summary>
	/// Category of an activity row; the Display name is the row's title.
	/// </summary>
	public enum ActivityName
	{
		[Display(Name = "Pass Purchase")]
		PassPurchase,
		[Display(Name = "Usage Fee")]
		UsageFee,
		[Display(Name = "Miscellaneous Fee")]
		MiscellaneousFee,
		[Display(Name = "Trip")]
		Trip,
		[Display(Name = "Refund")]
		Refund,
		[Display(Name = "Removed")]
		Removed,
		[Display(Name = "Admin Payment")]
		AdminPayment
	}

	public enum EditUserErrors
	{
		EmailExists
	}

	/// <summary>
	/// Autofill hint given to an entry.
	/// </summary>
	public enum UserAutofillContentTypes
	{
		None,
		GivenName,
		FamilyName,
		TelephoneNumber,
		EmailAddress,
		CreditCardNumber,
		CreditCardExpiration,
		CreditCardSecurityCode,
		PostalCode,
		OneTimeCode,
		SMSOTP
	}
}
