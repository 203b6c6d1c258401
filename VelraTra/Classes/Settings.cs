/*
 * Persists user preferences and session data in the platform settings store through CrossSettings.
 * Plain values are stored directly, and model objects are stored as JSON strings. Each property
 * reads or writes the store on every access and nothing is cached, so a model returned by a getter
 * is a fresh copy, and changes to it are lost unless it is assigned back. Claims, tenant and
 * sign-in state are not stored here; they are read live from the user token broker on
 * VellelorAppContext. Payment availability is derived from the stored location and a build flag.
 */
using Plugin.Settings;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;
using VelraTra.Classes.Interfaces;
using VelraTra.Models;

namespace VelraTra.Classes
{
    #region Settings Constant Documentation

    /*
	 * Settings Constants 
	 * 
	 * The following constants are used as keys into the platform specific preferences
	 * file so that you can access User Settings anywhere in the application that you
	 * reference this Shared Settings plugin.
	 * 
	 * If you add or remove application settings, you must modify this file accordingly
	 * for proper cross platform functionality.
	 */

    #endregion

    public class Settings : IVellelorSettings
    {
        #region Setting Constants

        /// <summary>
        /// Each key below names an entry in the settings store, and the paired field is what reads
        /// return while that entry has never been written; for example, IsFirstRun reads true until
        /// something sets it.
        /// </summary>
        private const string FirstRunKey = "isFirstRun_key";
        private readonly bool FirstRunDefault = true;

        private const string SelectedLocationKey = "selectedLocation_key";
        private readonly string SelectedLocationDefault = string.Empty;

        private const string CurrentUserKey = "currentUser_key";
        private readonly string CurrentUserDefault = string.Empty;

        private const string CurrentUserClaimsKey = "currentUserClaims_key";
        private readonly string CurrentUserClaimsDefault = string.Empty;

        private const string CurrentUserTenantKey = "currentUserTenant_key";
        private readonly string CurrentUserTenantDefault = string.Empty;

        private const string HasFinishedWalkthroughKey = "hasFinishedWalkthrough_key";
        private readonly bool HasFinishedWalkthroughDefault = false;

        private const string CurrentLanguageCultureKey = "currentLanguageCulture_key";
        private readonly string CurrentLanguageCultureDefault = "en-US";

        private const string RefreshAutomaticallyKey = "refreshAutomatically_key";
        private readonly bool RefreshAutomaticallyDefault = true;

        private const string IsLanguageEnglishKey = "isLanguageEnglish_key";
        private readonly bool IsLanguageEnglishDefault = true;

        private const string IsRegisteredForPushKey = "isRegisteredForPush_key";
        private readonly bool IsRegisteredForPushDefault = false;

        private const string AreDashBikesEnabledKey = "areDashBikesEnabled_key";
        private readonly bool AreDashBikesEnabledDefault = true;

        private const string UserStatusKey = "currentUserStatus_key";
        /// <summary>
        /// Left unassigned, so it holds the default value of UserStatus. The getter serializes it
        /// to JSON and uses that text as the fallback, so an unset entry deserializes back to that
        /// same default.
        /// </summary>
        private static readonly UserStatus UserStatusDefault;

        #endregion

        /// <summary>
        /// Resolved through CrossSettings.Current on each use rather than held in a field.
        /// </summary>
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        #region Setting Properties

        public bool IsFirstRun
        {
            get { return AppSettings.GetValueOrDefault<bool>(FirstRunKey, FirstRunDefault); }
            set { AppSettings.AddOrUpdateValue<bool>(FirstRunKey, value); }
        }

        public bool HasFinishedWalkthrough
        {
            get { return AppSettings.GetValueOrDefault(HasFinishedWalkthroughKey, HasFinishedWalkthroughDefault); }
            set { AppSettings.AddOrUpdateValue(HasFinishedWalkthroughKey, value); }
        }

        /// <summary>
        /// Stored as a JSON string. Each get parses a new StoredSelectedLocation from the stored
        /// text, and the stored default is the empty string.
        /// </summary>
        public StoredSelectedLocation SelectedLocation
        {
            get
            {
                var json = AppSettings.GetValueOrDefault(SelectedLocationKey, SelectedLocationDefault);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Models.StoredSelectedLocation>(json);
            }
            set
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(SelectedLocationKey, json);
            }
        }

        /// <summary>
        /// Returns true only outside a Worlds build, and only when the stored location's model has
        /// StripeEnabled set to true. A missing location or model gives false through the
        /// null-conditional chain.
        /// </summary>
        public bool IsPaymentEnabled
        {
            get
            {
                if (!VellelorAppContext.Instance.IsWorldsBuild)
                {
                    return SelectedLocation?.LocationModel?.StripeEnabled == true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same JSON round trip as SelectedLocation, so writing null stores the text
        /// "null".
        /// </summary>
        public UserModel CurrentUser
        {
            get
            {
                var json = AppSettings.GetValueOrDefault(CurrentUserKey, CurrentUserDefault);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Models.UserModel>(json);
            }
            set
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(CurrentUserKey, json);
            }
        }

        /// <summary>
        /// Comes from the user token broker, not from the settings store, so it reflects the
        /// current sign-in session.
        /// </summary>
        public UserClaims CurrentUserClaims
        {
            get
            {
                return VellelorAppContext.Instance.Auth.UserAccess.CurrentUserClaims;
            }
        }

        public string CurrentUserTenant
        {
            get
            {
                return VellelorAppContext.Instance.Auth.UserAccess.CurrentUserTenant;
            }
        }

        /// <summary>
        /// Also read live from the user token broker, independently of the stored CurrentUser.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get
            {
                return VellelorAppContext.Instance.Auth.UserAccess.IsSignedIn;
            }
        }

        public bool RefreshAutomatically
        {
            get { return AppSettings.GetValueOrDefault<bool>(RefreshAutomaticallyKey, RefreshAutomaticallyDefault); }
            set { AppSettings.AddOrUpdateValue<bool>(RefreshAutomaticallyKey, value); }
        }

        public bool IsLanguageEnglish
        {
            get { return AppSettings.GetValueOrDefault<bool>(IsLanguageEnglishKey, IsLanguageEnglishDefault); }
            set { AppSettings.AddOrUpdateValue<bool>(IsLanguageEnglishKey, value); }
        }

        public bool IsRegisteredForPush
        {
            get { return AppSettings.GetValueOrDefault<bool>(IsRegisteredForPushKey, IsRegisteredForPushDefault); }
            set { AppSettings.AddOrUpdateValue<bool>(IsRegisteredForPushKey, value); }
        }

        public bool AreDashBikesEnabled
        {
            get { return AppSettings.GetValueOrDefault<bool>(AreDashBikesEnabledKey, AreDashBikesEnabledDefault); }
            set { AppSettings.AddOrUpdateValue<bool>(AreDashBikesEnabledKey, value); }
        }

        public string CurrentLanguageCulture
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentLanguageCultureKey, CurrentLanguageCultureDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(CurrentLanguageCultureKey, value);
            }
        }

        /// <summary>
        /// Reads fall back to the serialized default when nothing is stored. Writes replace the
        /// whole JSON object, as VellelorMessenger does when it clears an open trip.
        /// </summary>
        public UserStatus UserStatus
        {
            get
            {
                var json = AppSettings.GetValueOrDefault(UserStatusKey, Newtonsoft.Json.JsonConvert.SerializeObject(UserStatusDefault));
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Models.UserStatus>(json);
            }
            set
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(UserStatusKey, json);
            }
        }

        #endregion
    }
}
