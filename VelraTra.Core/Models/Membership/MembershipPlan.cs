/*
 * Holds one membership plan's terms (price, length in days, auto-renew options, membership card
 * options and display order) and an extension that copies a plan field by field. Only Description
 * goes through the base class's SetField; the rest are plain auto-properties.
 */
namespace VelraTra.Core.Models.Membership
{
    public class MembershipPlan : ModelBase
    {
        /// <summary>
        /// Backing field for Description, the only property here routed through SetField.
        /// </summary>
        private string _description;

        public string PlanId { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public string Description { get => _description; set => SetField(ref _description, value); }
        public int DurationInDays { get; set; }
        public bool AllowAutoRenew { get; set; }
        public bool AutoRenewDefault { get; set; }
        public bool ForceAutoRenew { get; set; }
        public bool MembershipCardAllowed { get; set; }
        /// <summary>
        /// Nullable, so a plan can leave the card cost and the card default unset, which is
        /// distinct from zero or false.
        /// </summary>
        public decimal? MembershipCardCost { get; set; }
        public bool? MembershipCardDefault { get; set; }
        public bool AllowMultipleBikes { get; set; }
        public bool IsMember { get; set; }
        public int? DisplayOrder { get; set; }
    }

    public static class MembershipPlanExtension
    {
        /// <summary>
        /// Copies every declared property into a new plan. Description is assigned through its
        /// setter, so SetField also runs on the copy while it is being built. A null membershipPlan
        /// throws on the first property read.
        /// </summary>
        public static MembershipPlan Clone(this MembershipPlan membershipPlan)
        {
            return new MembershipPlan
            {
                PlanId = membershipPlan.PlanId,
                Name = membershipPlan.Name,
                Price = membershipPlan.Price,
                Description = membershipPlan.Description,
                DurationInDays = membershipPlan.DurationInDays,
                AllowAutoRenew = membershipPlan.AllowAutoRenew,
                AutoRenewDefault = membershipPlan.AutoRenewDefault,
                ForceAutoRenew = membershipPlan.ForceAutoRenew,
                MembershipCardAllowed = membershipPlan.MembershipCardAllowed,
                MembershipCardCost = membershipPlan.MembershipCardCost,
                MembershipCardDefault = membershipPlan.MembershipCardDefault,
                AllowMultipleBikes = membershipPlan.AllowMultipleBikes,
                IsMember = membershipPlan.IsMember,
                DisplayOrder = membershipPlan.DisplayOrder
            };
        }
    }

}
