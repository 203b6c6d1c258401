namespace VelraTra.Core.Models
{
	/// <summary>
	/// Outcome of a registration, renewal or pass purchase. Success and Successful, Error and
	/// ProcessingError, Declined and PaymentError are the same values, as callers test either name.
	/// </summary>
	public enum RegistrationStatus
	{
		Success = 0,
		Successful = Success,
		Error = 1,
		Declined = 2,
		UnknownError = 3,
		ProcessingError = Error,
		PaymentError = Declined
	}

	/// <summary>
	/// Card brand; the wire value is UserModel.CardType.
	/// </summary>
	public enum CardType
	{
		None = -1,
		Visa = 0,
		MasterCard = 1,
		AmericanExpress = 2,
		Discover = 3
	}

	public enum BikeType
	{
		Classic = 0,
		EBike = 1
	}

	/// <summary>
	/// Image a dock shows for its bike. The OK values stand for a bike whose battery is not read.
	/// </summary>
	public enum BikeTypeAndBatteryLevel
	{
		Acoustic = 0,
		Electric_NoBattery = 1,
		Electric_LowBattery = 2,
		Electric_MidBattery = 3,
		Electric_FullBattery = 4,
		StandardBikeOK = Acoustic,
		ElectricBikeOK = Electric_FullBattery
	}

	public enum BatteryLevels
	{
		DockEmpty = 0
	}

	/// <summary>
	/// A refused account deletion. DeleteAccountViewModel reads the last two names for the errors
	/// PortalRepository sets.
	/// </summary>
	public enum DeleteUserAccountErrors
	{
		HasFees,
		HasBlockOnAccount,
		AccountIsRenting = HasBlockOnAccount,
		AccountNotInGoodStanding = HasFees
	}

	public enum MobileCheckoutError
	{
		None = 0,
		Declined,
		BikeNoLongerAvailable,
		DockNoLongerResponding,
		// The names CheckoutViewModel reads for the errors PortalRepository sets.
		InternalProviderError = Declined,
		RiderReportedDockMismatch = BikeNoLongerAvailable,
		FailedToRelayUnlockCommandToeLock = DockNoLongerResponding
	}

	/// <summary>
	/// The Status text PortalRepository gives a refused checkout: the one CheckoutViewModel tests
	/// for ("Error").
	/// </summary>
	public static class CheckoutBikeStatus
	{
		public const string Failed = "Error";
	}

	/// <summary>
	/// The names are the gateway's error codes.
	/// </summary>
	public enum PromoCodeValidationErrors
	{
		InvalidCodeError,
		InvalidUseError,
		ErrorRetrievingCode
	}

	public enum LocationType
	{
		Unknown,
		Station,
		Dockless
	}
}
