/*
 * Represents one receipt line from a user's history and maps its ItemName text onto an
 * ActivityName category.
 */
using System;

namespace VelraTra.Core.Models.User
{
    public class UserActivity
    {
        public int ReceiptId { get; set; }
        public DateTime AssessedDate { get; set; }
        public string ProgramName { get; set; }
        public string ItemType { get; set; }
        public string ItemName { get; set; }
        public double ItemAmount { get; set; }
        public string CheckoutLocation { get; set; }
        public DateTime? CheckinDate { get; set; }
        public string CheckinLocation { get; set; }
        public decimal? Miles { get; set; }
        public decimal? Duration { get; set; }

        /// <summary>
        /// Matches ItemName exactly and case-sensitively. For example, "Unlock Fee" gives UsageFee,
        /// while "unlock fee", an unlisted name or null all fall to the default, MiscellaneousFee.
        /// So the explicit MiscellaneousFee cases give the same result as the default. A new name
        /// meant to count as a trip, refund, pass or usage fee needs its own case here.
        /// </summary>
        public ActivityName ActivityName
        {
            get
            {
                switch (ItemName)
                {
                    case "Membership Fee": return ActivityName.PassPurchase;

                    case "Usage Fee":
                    case "Out of Station Area":
                    case "Out of Service Area":
                    case "Ebike Trip":
                    case "Ebike Trip Increment":
                    case "Unlock Fee":
                    case "Overage":
                        return ActivityName.UsageFee;

                    case "Membership Card":
                    case "B-card Replacement Fee":
                    case "Key Replacement Fee":
                    case "Bike Replacement Fee":
                    case "Declined Credit Card/Rebilling Fee":
                    case "Misc Fee":
                    case "B-card Fulfillment":
                        return ActivityName.MiscellaneousFee;

                    case "Trip": return ActivityName.Trip;
                    case "Refund": return ActivityName.Refund;
                    default: return ActivityName.MiscellaneousFee;
                }
            }
        }
    }
}
