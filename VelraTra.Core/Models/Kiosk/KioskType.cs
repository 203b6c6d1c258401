/*
 * Describes a kind of kiosk with an integer Id, a Name and a set of separate capability flags, and
 * provides an extension that copies one. Nothing here ties one flag to another.
 */
namespace VelraTra.Core.Models.Kiosk
{
    public class KioskType

    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool HasDocks { get; set; }
        public bool CanPublicCheckoutReturn { get; set; }
        public bool CanAcceptPayments { get; set; }
        public bool CanIssueRfid { get; set; }
        public bool HasVersion { get; set; }
        public bool HasLocation { get; set; }
        public bool HasGeofence { get; set; }
        public bool IsActive { get; set; }
        public bool IsExclusive { get; set; }
        public bool UsesDeviceService { get; set; }
    }

    public static class KioskTypeExtension
    {
        /// <summary>
        /// Builds a new instance with each of the twelve properties copied by value. Name is a
        /// string reference, shared with the source but immutable. A null kioskType throws
        /// NullReferenceException on the first property read, because nothing checks it. A property
        /// added to KioskType must also be added here, or clones will carry its default value.
        /// </summary>
        public static KioskType Clone(this KioskType kioskType)
        {
            return new KioskType
            {
                Id = kioskType.Id,
                Name = kioskType.Name,
                HasDocks = kioskType.HasDocks,
                CanPublicCheckoutReturn = kioskType.CanPublicCheckoutReturn,
                CanAcceptPayments = kioskType.CanAcceptPayments,
                CanIssueRfid = kioskType.CanIssueRfid,
                HasVersion = kioskType.HasVersion,
                HasLocation = kioskType.HasLocation,
                HasGeofence = kioskType.HasGeofence,
                IsActive = kioskType.IsActive,
                IsExclusive = kioskType.IsExclusive,
                UsesDeviceService = kioskType.UsesDeviceService,
            };
        }
    }
}
