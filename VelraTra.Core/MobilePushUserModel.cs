namespace VelraTra.Core
{
	/// <summary>
	/// Used to create / update / asssociate the push registration with the user.
	/// </summary>
	public class MobilePushUserModel
	{
		/// <summary>
		/// These fields identify the device's push registration.
		/// </summary>
		public string DevicePlatform { get; set; }
		public string InstallationId { get; set; }
		public string RegistrationToken { get; set; }
		/// <summary>
		/// Tags are used to target the segment of users to receive the notification
		/// </summary>
		public List<string> Tags { get; set; }
	}
}
