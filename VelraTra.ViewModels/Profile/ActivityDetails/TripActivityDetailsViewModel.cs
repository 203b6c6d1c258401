/*
 * Receives an Activity through navigation query parameters and splits its checkout and checkin
 * times into local-time display strings for a trip details view.
 */
using System;
using System.Collections.Generic;
using VelraTra.Core.Models.User;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels.Profile.ActivityDetails
{
    /// <summary>
    /// Resonsible for receiving parameter data for the details view.
    /// <see cref="Activity"/>
    /// </summary>
    public partial class TripActivityDetailsViewModel : ViewModelBase, IApplyQueryParameters
    {
        [ObservableProperty]
        private Activity _activity;

        [ObservableProperty]
        private string _tripDate;

        [ObservableProperty]
        private string _tripTime;

        [ObservableProperty]
        private string _returnTime;

        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            if (query.ContainsKey("ActivityDetails"))
            {
                // This is a direct cast, so the ActivityDetails value must be an Activity. A null
                // CheckoutDate or CheckinDate leaves the matching strings null.
                Activity = (Activity)query["ActivityDetails"];
                DateTime? tripDate = Activity.CheckoutDate?.ToLocalTime();
                DateTime? returnDate = Activity.CheckinDate?.ToLocalTime();
                TripDate = tripDate?.ToString("MMMM dd, yyyy");
                TripTime = tripDate?.ToString("h:mm tt");
                ReturnTime = returnDate?.ToString("h:mm tt");

                // Forces the amount positive, e.g. -3.25 becomes 3.25.
                Activity.Amount = Math.Abs(Activity.Amount);
            }
        }
    }
}
