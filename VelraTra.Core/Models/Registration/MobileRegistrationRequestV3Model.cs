/*
 * Extends the registration request with a MobileCardInfo block. FullfillCard and AdditionalRiders
 * are redeclared with new, but they only forward to the base properties, so both views of the
 * object share one value.
 */
using System.Collections.Generic;

namespace VelraTra.Core.Models.Registration
{
    public class MobileRegistrationRequestV3Model : MobileRegistrationRequest
    {
        public new bool? FullfillCard { get => base.FullfillCard; set => base.FullfillCard = value; }
        public new IEnumerable<MobileRegistrationAdditionalRiderModel> AdditionalRiders { get => base.AdditionalRiders; set => base.AdditionalRiders = value; }

        public MobileCardInfoModel MobileCardInfo { get; set; }
    }
}
