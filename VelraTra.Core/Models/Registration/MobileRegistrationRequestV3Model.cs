using System.Collections.Generic;

namespace VelraTra.Core.Models.Registration
{
    /// <summary>
    /// Sign-up request that adds optional card fulfilment, extra riders and card details.
    /// </summary>
    public class MobileRegistrationRequestV3Model : MobileRegistrationRequest
    {
        public bool? FullfillCard { get; set; }
        public IEnumerable<MobileRegistrationAdditionalRiderModel> AdditionalRiders { get; set; }

        public MobileCardInfoModel MobileCardInfo { get; set; }
    }
}
