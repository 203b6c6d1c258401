using System;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace StripeBindings.iOS
{
    // @interface STPPaymentIntentAction : NSObject <STPAPIResponseDecodable>
    [BaseType (typeof(NSObject))]
    [DisableDefaultCtor]
    interface STPPaymentIntentAction : ISTPAPIResponseDecodable
    {
        // @property (readonly, copy, nonatomic) NSDictionary * allResponseFields;
        [Export ("allResponseFields", ArgumentSemantic.Copy)]
        NSDictionary AllResponseFields { get; }

        // @property (readonly, nonatomic, strong) STPPaymentIntentActionRedirectToURL * authorizeWithURL;
        [NullAllowed, Export ("authorizeWithURL", ArgumentSemantic.Strong)]
        STPPaymentIntentActionRedirectToURL AuthorizeWithURL { get; }

        // @property (readonly, nonatomic, strong) STPPaymentIntentActionRedirectToURL * _Nullable redirectToURL;
        [NullAllowed, Export ("redirectToURL", ArgumentSemantic.Strong)]
        STPPaymentIntentActionRedirectToURL RedirectToURL { get; }

        // @property (readonly, nonatomic, assign) STPPaymentIntentActionType type;
        [Export ("type")]
        STPPaymentIntentActionType Type { get; }
    }

    // @interface STPPaymentIntentActionRedirectToURL : NSObject <STPAPIResponseDecodable>
    [BaseType (typeof(NSObject))]
    [DisableDefaultCtor]
    interface STPPaymentIntentActionRedirectToURL : ISTPAPIResponseDecodable
    {
        // @property (readonly, copy, nonatomic) NSDictionary * allResponseFields;
        [Export ("allResponseFields", ArgumentSemantic.Copy)]
        NSDictionary AllResponseFields { get; }

        // @property (readonly, nonatomic) NSURL * _Nullable returnURL;
        [NullAllowed, Export ("returnURL")]
        NSUrl ReturnURL { get; }

        // @property (readonly, nonatomic) NSURL * _Nullable url;
        [NullAllowed, Export ("url")]
        NSUrl Url { get; }
    }
}
