/*
 * Loads the user's account activity in cursor-based pages for the selected tenant and turns each
 * record into a display Activity in an observable collection. BuildViewModel clears the list and
 * fetches the first page. FetchNextPage, driven by scrolling, appends later pages while the saved
 * cursor is non-null. The _isBusy flag prevents overlapping page requests. It is released after a
 * page is built, or when a request fails or returns no activities.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Trip;
using VelraTra.Core.Models.User;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels.Profile;

public partial class AccountActivityViewModel : ViewModelBase
{
    private readonly IPortalRepository _portalRepository;
    private readonly ISelectedSystemManager _selectedSystemManager;

    [ObservableProperty]
    private bool _isLoading;

    private bool _isBusy;
    /// <summary>
    /// Cursor for the next page, taken from the most recent response. Null means no further page is
    /// requested.
    /// </summary>
    private DateTime? _cursor;

    public ObservableCollection<MobileTrip> MobileTrips = [];
    public ObservableCollection<Activity> Activities = [];

    public AccountActivityViewModel(IPortalRepository portalRepository, ISelectedSystemManager selectedSystemManager)
    {
        _portalRepository = portalRepository;
        _selectedSystemManager = selectedSystemManager;
    }

    public async Task BuildViewModel()
    {
        IsLoading = true;
        Activities.Clear();

        // Fetch the first page of serveice histories
        var activitySummary = await _portalRepository.GetUserActivitySummary(_selectedSystemManager.Tenant);
        _cursor = activitySummary.Pagination.Cursor;

        await BuildUserActivities(activitySummary);

        IsLoading = false;
    }

    // Method to build Views
    private async Task BuildUserActivities(ActivitySummary activitySummary)
    {
        foreach (var userActivity in activitySummary.UserActivities)
        {
            var assessedDate = userActivity.AssessedDate.ToLocalTime();

            var activityName = userActivity.ActivityName;
            // The title defaults to the enum's Display name. Removed entries show the checkout
            // location instead, and admin payments show the item name.
            var title = GetDisplayName(activityName);
            if (activityName == ActivityName.Removed)
            {
                title = userActivity.CheckoutLocation;
            }
            else if (activityName == ActivityName.AdminPayment)
            {
                title = userActivity.ItemName;
            }

            // The type is renamed before the icon lookup below, so these entries get the
            // failed-transaction icon and label.
            if (userActivity.ItemType == "Attempted Transaction")
            {
                userActivity.ItemType = "Failed Transaction";
            }

            // Amount is shown as a magnitude, e.g. -4.50 becomes 4.50. Duration is cast to int for
            // whole minutes, and Miles is rounded to two places, e.g. 3.456 gives 3.46.
            var activity = new Activity
            {
                ActivityType = userActivity.ItemType,
                Amount = Math.Abs(userActivity.ItemAmount),
                Title = title,
                Date = assessedDate.ToString("MMMM dd, yyyy • h:mm tt"),
                Duration = userActivity?.Duration != null ? $"{(int)userActivity?.Duration} mins" : string.Empty,
                ImageUrl = MapActivityTypeToIcon(userActivity.ItemType),
                CheckoutLocation = userActivity?.CheckoutLocation ?? string.Empty,
                CheckoutDate = userActivity?.AssessedDate,
                CheckinLocation = userActivity?.CheckinLocation ?? string.Empty,
                CheckinDate = userActivity?.CheckinDate,
                Miles = Math.Round(userActivity?.Miles ?? 0, 2),
            };

            Activities.Add(activity);
        }

        // Releases the guard in FetchNextPage once this page is in the list.
        _isBusy = false;
        IsLoading = false;
    }

    // Method to map activity types to icon images
    private string MapActivityTypeToIcon(string activityType)
    {
        // Types not listed here get an empty image path.
        return activityType switch
        {
            "Trip" => "activity_trip.png",
            "Refund" => "activity_refund.png",
            "Charge" => "activity_charge.png",
            "Failed Transaction" => "activity_failed_transaction.png",
            _ => string.Empty
        };
    }

    // Method to get Enum Display name 
    public static string GetDisplayName(Enum enumValue)
    {
        // The value must be a named member that carries a DisplayAttribute, because the chain has
        // no fallback when either is missing.
        return enumValue.GetType()
                        .GetMember(enumValue.ToString())
                        .First()
                        .GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>()
                        .GetName();
    }

    /// <summary>
    /// Because the method is async void, no exception can reach the caller, so all failures are
    /// caught and logged inside.
    /// </summary>
    public async void /* Cannot await in scroll event */ FetchNextPage()
    {
        try
        {
            // Ignores the call while a page is still loading, so a burst of scroll events produces
            // one request.
            if (_isBusy)
            {
                return;
            }

            // A null cursor means the last page has already been loaded.
            if (_cursor == null)
            {
                _isBusy = false;
                return;
            }

            _isBusy = true;
            var activitySummary = await _portalRepository.GetUserActivitySummary(_selectedSystemManager.Tenant, _cursor);
            _cursor = activitySummary.Pagination.Cursor;

            // An empty page builds nothing and only releases the busy flag. The cursor it returned
            // still decides whether later calls fetch again.
            if (activitySummary.UserActivities.Any()) await BuildUserActivities(activitySummary);
            else _isBusy = false;
        }
        catch (Exception ex)
        {
            _isBusy = false;
            Console.WriteLine($"Error fetching next page of data. {ex}");
        }
    }
}
