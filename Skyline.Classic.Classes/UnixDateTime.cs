using System;

namespace Skyline.Classic.Classes
{
    public static class UnixDateTime
    {
        private const string InvalidUnixEpochErrorMessage =
            "Unix epoc starts January 1st, 1970";

        /// <summary>
        /// Converts given Unix time to <see cref="DateTime"/>.
        /// </summary>
        public static DateTime FromUnixTime(this Int64 self)
        {
            // Both dates have Unspecified kind and no time zone is applied. For example, 86400
            // gives 1970-01-02 00:00.
            var epoch = new DateTime(1970, 1, 1);
            return epoch.AddSeconds(self);
        }

        /// <summary>
        /// Converts given <see cref="DateTime"/> into Unix time stamp
        /// </summary>
        public static Int64 ToUnixTime(this DateTime self)
        {
            // Handling for default(DateTime)
            if (self == DateTime.MinValue)
                return 0;

            var epoch = new DateTime(1970, 1, 1);
            var delta = self - epoch;

            // Any date before 1970-01-01 throws. DateTime.MinValue returned 0 above, so it never
            // gets here.
            if (delta.TotalSeconds < 0)
                throw new ArgumentOutOfRangeException(InvalidUnixEpochErrorMessage);

            // The cast drops any fractional part, so 1.9 seconds becomes 1.
            return (Int64)delta.TotalSeconds;
        }
    }
}
