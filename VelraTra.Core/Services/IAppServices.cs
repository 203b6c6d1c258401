using System.Threading.Tasks;

namespace VelraTra.Core.Services
{
	/// <summary>
	/// Localized text of the app by resource key.
	/// </summary>
	public interface IAppResourceService
	{
		string GetAppResourceValue(string key);
	}

	/// <summary>
	/// Settings the app ships with, such as "IdentityUrl" and "BaseGatewayUrl".
	/// </summary>
	public interface IAppConfigurationService
	{
		/// <summary>
		/// Returns the value of the setting; forceRefresh reads it again from its source.
		/// </summary>
		string GetAppConfigValue(string key, bool forceRefresh = false);
	}

	/// <summary>
	/// Registers the device for push notifications of the signed-in rider.
	/// </summary>
	public interface IPushRegistrationService
	{
		Task<bool> CheckPushPermission();
		Task RegisterPushUser(string userName);
		Task DeletePushUser();
	}

	/// <summary>
	/// Tells the rider when a newer version of the app is required.
	/// </summary>
	public interface IAppVersionService
	{
		Task PromptIfUpdateNeeded();
	}

	/// <summary>
	/// Values kept on the device between runs.
	/// </summary>
	public interface IAppPreferencesService
	{
		void SetAppPreferencesValue(string key, string value);
	}
}
