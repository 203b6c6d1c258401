/*
 * Gives the short form of a system used for listing and picking systems, plus a display-only
 * location string and a field-by-field copy.
 */
using System.Text.Json.Serialization;

namespace VelraTra.Core.Models.System
{
    /// <summary>
    /// Makes the debugger show each summary as its SystemId and Name joined by " - ".
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{SystemId} - {Name}")]
    public class SystemSummary
    {
        public int ProgramId { get; set; }
        public string SystemId { get; set; }
        public string Tenant { get; set; }
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Logo { get; set; }

        /// <summary>
        /// Joins City and State with ", ". Null parts become empty text, so with both null the
        /// result is ", ". System.Text.Json does not write this property.
        /// </summary>
        [JsonIgnore]
        public string FormattedLocation => $"{City}, {State}";
    }

    public static class SystemSummaryExtension
    {
        /// <summary>
        /// Copies all nine properties into a new instance. A null input throws.
        /// </summary>
        public static SystemSummary Clone(this SystemSummary systemSummary)
        {
            return new SystemSummary
            {
                ProgramId = systemSummary.ProgramId,
                SystemId = systemSummary.SystemId,
                Tenant = systemSummary.Tenant,
                Name = systemSummary.Name,
                Latitude = systemSummary.Latitude,
                Longitude = systemSummary.Longitude,
                City = systemSummary.City,
                State = systemSummary.State,
                Logo = systemSummary.Logo
            };
        }
    }
}
