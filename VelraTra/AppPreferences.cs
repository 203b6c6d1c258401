/*
 * Collects string constants: Preferences keys that the selection helpers read and write, and
 * notification-hub connection strings and hub names for dev, QA and prod. The keys are only names.
 * Callers decide the stored types, such as a bool under ManualSystemSelectKey and a DateTime under
 * LastSystemRefreshDTKey.
 */
namespace VelraTra;

public static class AppPreferences
{
    public const string ManualSystemSelectKey = "manual_selected_system";
    public const string UserLocationSystemSelectKey = "user_location_selected_system"; // This one holds the location based system
    public const string SystemIdKey = "system_id"; // This one holds the last manually selected system id
    public const string LastSystemRefreshDTKey = "last_system_refresh_dt";
    public const string LastStationRefreshDTKey = "last_station_refresh_dt";

    public const string AppWalkthroughCompleted = "false";

    public const string NotificationHubDevConnString = "Endpoint=sb://notifications-dev.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<DEV_SHARED_ACCESS_KEY>";
    public const string NotificationHubDevName = "<DEV_NOTIFICATION_HUB_NAME>";

    public const string NotificationHubQAConnString = "Endpoint=sb://notifications-qa.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<QA_SHARED_ACCESS_KEY>";
    public const string NotificationHubQAName = "<QA_NOTIFICATION_HUB_NAME>";

    public const string NotificationHubProdConnString = "Endpoint=sb://notifications-prod.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<PROD_SHARED_ACCESS_KEY>";
    public const string NotificationHubProdName = "<PROD_NOTIFICATION_HUB_NAME>";

    /// <summary>
    /// Read with an empty default by ConfirmSystemLocationHelper and SelectedSystemManager; empty
    /// means no user system is stored.
    /// </summary>
    public const string LoggedInSystemId = "logged_in_system_id";
    /// <summary>
    /// Written after each successful SelectSystem and read at start when no logged-in id is stored.
    /// </summary>
    public const string LastViewedSystemId = "last_viewed_system_id";
}
