/*
 * Describes one system: its identity, location, contact and web links, feature switches, and lists
 * of bike models, station types, stations, bike statuses and membership plans. Computed flags read
 * BikeModels to tell which bike families are present. Clone copies the scalars, rebuilds each
 * list, and clones list items that have their own Clone extension. Members marked with
 * System.Text.Json's JsonIgnore are not written by that serializer; this covers the terms, the
 * plans and the computed flags.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using VelraTra.Core.Models.Bike;
using VelraTra.Core.Models.Kiosk;
using VelraTra.Core.Models.Membership;

namespace VelraTra.Core.Models.System
{
    public class SystemModel
    {
        public int ProgramId { get; set; }
        public string SystemId { get; set; }
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Logo { get; set; }
        public string CelebrationLogo { get; set; }
        public string MapLogo { get; set; }
        public string Tenant { get; set; }
        public bool? MobileCheckout { get; set; }
        public string Url { get; set; }
        public string AboutUrl { get; set; }
        public string FaqUrl { get; set; }
        public string SponsorsUrl { get; set; }
        public string ReportBikeProblemUrl { get; set; }
        public string PurchaseUrl { get; set; }
        public bool? StripeEnabled { get; set; }
        public string ServiceArea { get; set; }
        public bool? DisplayApplePayButtonInApp { get; set; }
        public string AppCelebrationScreenLink { get; set; }
        public bool? IsTBTEnabled { get; set; }
        public bool HasChanged { get; set; }

        public string CelebrationLogoCacheKey { get; set; }

        public int MaxBikeLimit { get; set; }
        public int? MaxPauseTime { get; set; }
        public bool? AppPhoneNumberValidation { get; set; }

        /// <summary>
        /// Skipped by System.Text.Json, yet Clone still copies it.
        /// </summary>
        [JsonIgnore]
        public string TermsAndConditions { get; set; }
        public IList<BikeModel> BikeModels { get; set; }
        public IList<KioskType> StationTypes { get; set; }
        public IList<Station> Stations { get; set; }
        public IList<BikeStatus> BikeStatuses { get; set; }

        [JsonIgnore]
        public IList<MembershipPlan> MembershipPlans { get; set; }

        /// <summary>
        /// True if either of the two classic values is in the list. Like the other flags, it throws
        /// when BikeModels is null.
        /// </summary>
        [JsonIgnore]
        public bool HasClassicBikes => BikeModels.Contains(BikeModel.QuaraVel10) || BikeModels.Contains(BikeModel.QuaraVel20);

        [JsonIgnore]
        public bool HasSmartBikes => BikeModels.Contains(BikeModel.Smart);

        [JsonIgnore]
        public bool HasElectricBikes => BikeModels.Contains(BikeModel.Electric);

        /// <summary>
        /// The first family found decides the branch, and that branch checks that the other two
        /// families are absent. Classic only gives true; classic plus electric gives false; an
        /// empty list falls through to true.
        /// </summary>
        [JsonIgnore]
        public bool HasOnlyOneModel
        {
            get
            {
                if (HasClassicBikes)
                {
                    return !HasElectricBikes && !HasSmartBikes;
                }
                else if (HasElectricBikes)
                {
                    return !HasClassicBikes && !HasSmartBikes;
                }
                else if (HasSmartBikes)
                {
                    return !HasClassicBikes && !HasElectricBikes;
                }
                return true;
            }
        }

        /// <summary>
        /// True only when all three families are present, whatever else the list holds.
        /// </summary>
        [JsonIgnore]
        public bool HasAllModels => HasClassicBikes && HasSmartBikes && HasElectricBikes;

        /// <summary>
        /// Every new instance starts with these three preset values. Clone replaces the list with a
        /// copy of the source's list.
        /// </summary>
        public IList<int> TbtWhiteList { get; set; } = new List<int>()
        {
            2337960,
            2337962,
            748627,
        };
    }

    public static class SystemModelExtension
    {
        /// <summary>
        /// Returns null for null input. Otherwise the result never has null lists: a null source
        /// list becomes an empty one, so the computed flags on the clone do not throw.
        /// </summary>
        public static SystemModel Clone(this SystemModel systemModel)
        {
            if (systemModel == null)
            {
                return null;
            }

            // Plain values and string references are copied straight across, including
            // TermsAndConditions, which is JsonIgnore'd.
            var returnModel = new SystemModel
            {
                ProgramId = systemModel.ProgramId,
                SystemId = systemModel.SystemId,
                Name = systemModel.Name,
                Latitude = systemModel.Latitude,
                Longitude = systemModel.Longitude,
                City = systemModel.City,
                State = systemModel.State,
                Email = systemModel.Email,
                PhoneNumber = systemModel.PhoneNumber,
                Logo = systemModel.Logo,
                CelebrationLogo = systemModel.CelebrationLogo,
                MapLogo = systemModel.MapLogo,
                Tenant = systemModel.Tenant,
                MobileCheckout = systemModel.MobileCheckout,
                Url = systemModel.Url,
                AboutUrl = systemModel.AboutUrl,
                FaqUrl = systemModel.FaqUrl,
                SponsorsUrl = systemModel.SponsorsUrl,
                ReportBikeProblemUrl = systemModel.ReportBikeProblemUrl,
                PurchaseUrl = systemModel.PurchaseUrl,
                StripeEnabled = systemModel.StripeEnabled,
                ServiceArea = systemModel.ServiceArea,
                DisplayApplePayButtonInApp = systemModel.DisplayApplePayButtonInApp,
                AppCelebrationScreenLink = systemModel.AppCelebrationScreenLink,
                IsTBTEnabled = systemModel.IsTBTEnabled,
                HasChanged = systemModel.HasChanged,
                CelebrationLogoCacheKey = systemModel.CelebrationLogoCacheKey,
                MaxBikeLimit = systemModel.MaxBikeLimit,
                MaxPauseTime = systemModel.MaxPauseTime,
                TermsAndConditions = systemModel.TermsAndConditions,
                AppPhoneNumberValidation = systemModel.AppPhoneNumberValidation
            };

            // BikeModel items are added as they are, not cloned.
            var bikeModels = new List<BikeModel>();
            foreach (var bikeModel in systemModel.BikeModels ?? new List<BikeModel>())
            {
                bikeModels.Add(bikeModel);
            }
            returnModel.BikeModels = bikeModels;

            // Station types, stations, bike statuses and plans are each cloned item by item, so
            // editing the copy's items leaves the source's items untouched.
            var stationTypes = new List<KioskType>();
            foreach (var stationType in systemModel.StationTypes ?? new List<KioskType>())
            {
                stationTypes.Add(stationType.Clone());
            }
            returnModel.StationTypes = stationTypes;

            var stations = new List<Station>();
            foreach (var station in systemModel.Stations ?? new List<Station>())
            {
                stations.Add(station.Clone());
            }
            returnModel.Stations = stations;

            var bikeStatuses = new List<BikeStatus>();
            foreach (var bikeStatus in systemModel.BikeStatuses ?? new List<BikeStatus>())
            {
                bikeStatuses.Add(bikeStatus.Clone());
            }
            returnModel.BikeStatuses = bikeStatuses;

            var membershipPlans = new List<MembershipPlan>();
            foreach (var membershipPlan in systemModel.MembershipPlans ?? new List<MembershipPlan>())
            {
                membershipPlans.Add(membershipPlan.Clone());
            }
            returnModel.MembershipPlans = membershipPlans;

            // A new list is built from the source's values, so adding to one list does not change
            // the other.
            var tbtWhiteList = new List<int>();
            foreach (var tbtWhiteItem in systemModel.TbtWhiteList ?? new List<int>())
            {
                tbtWhiteList.Add(tbtWhiteItem);
            }
            returnModel.TbtWhiteList = tbtWhiteList;

            return returnModel;
        }
    }
}
