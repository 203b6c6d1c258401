/*
 * Exposes a native person-parameters object to C#. Each instance property reads or writes the
 * native property by sending its getter or setter selector through GetProperty or SetProperty.
 * Those helpers choose direct or super dispatch from IsDirectBinding, which each constructor sets.
 * String values are turned into native strings for the duration of the setter call. The two static
 * properties query the class object itself.
 */
using System.Diagnostics.CodeAnalysis;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using PassKit;
using Stripe;

namespace StripeBindings.iOS
{
	// @interface STPPersonParams : NSObject <STPFormEncodable>
	[Register ("STPPersonParams", true)]
	public partial class STPPersonParams : NSObject, ISTPFormEncodable
	{
		/// <summary>
		/// Looked up once by class name. ClassHandle returns it, and the static properties send
		/// their selectors straight to it.
		/// </summary>
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPPersonParams");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		// -(instancetype)init;
		[Export ("init")]
		public STPPersonParams () : base (NSObjectFlag.Empty)
		{
			// True only when the runtime type is declared in the binding assembly. A subclass from
			// another assembly gets false, so messages go through objc_msgSendSuper on SuperHandle
			// and reach the native implementation rather than the subclass's own exports.
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
			var selector = Selector.GetHandle ("init");
			var handle = IsDirectBinding
				? ApiDefinition.Messaging.IntPtr_objc_msgSend (Handle, selector)
				: ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (SuperHandle, selector);
			// The base constructor with NSObjectFlag.Empty sends no init, so this constructor
			// sends init itself and adopts the returned handle. The selector name is passed along
			// for reporting if that handle cannot be used.
			InitializeHandle ((NativeHandle) handle, "init");
		}

		/// <summary>
		/// Lets subclasses chain past this class's init and run their own native initializer.
		/// </summary>
		protected STPPersonParams (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Used when a managed wrapper is needed for a native object that already exists.
		/// </summary>
		protected internal STPPersonParams (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Returns the raw handle. Callers turn it into a managed object or string, and a zero
		/// handle becomes null there.
		/// </summary>
		NativeHandle GetProperty (string selectorName)
		{
			var selector = Selector.GetHandle (selectorName);
			return IsDirectBinding
				? ApiDefinition.Messaging.NativeHandle_objc_msgSend (Handle, selector)
				: ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selector);
		}

		/// <summary>
		/// Passing a zero handle sends nil to the setter, which is how the nullable properties are
		/// cleared.
		/// </summary>
		void SetProperty (string selectorName, NativeHandle value)
		{
			var selector = Selector.GetHandle (selectorName);
			if (IsDirectBinding)
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (Handle, selector, value);
			else
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, selector, value);
		}

		void SetStringProperty (string selectorName, string value)
		{
			// The native string exists only around the setter call. The release afterwards
			// balances CreateNative, so the managed side keeps no reference to it.
			var nsvalue = CFString.CreateNative (value);
			SetProperty (selectorName, nsvalue);
			CFString.ReleaseNative (nsvalue);
		}

		// @property (copy, nonatomic) NSDictionary * additionalAPIParameters;
		public virtual NSDictionary AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get { return Runtime.GetNSObject<NSDictionary> (GetProperty ("additionalAPIParameters")); }
			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set { SetProperty ("setAdditionalAPIParameters:", value.GetNonNullHandle (nameof (value))); }
		}

		// @property (nonatomic, strong) STPAddress * _Nullable address;
		public virtual STPAddress Address {
			[Export ("address", ArgumentSemantic.Retain)]
			get { return Runtime.GetNSObject<STPAddress> (GetProperty ("address")); }
			[Export ("setAddress:", ArgumentSemantic.Retain)]
			set { SetProperty ("setAddress:", value.GetHandle ()); }
		}

		// @property (copy, nonatomic) NSDateComponents * _Nullable dateOfBirth;
		public virtual NSDateComponents DateOfBirth {
			[Export ("dateOfBirth", ArgumentSemantic.Copy)]
			get { return Runtime.GetNSObject<NSDateComponents> (GetProperty ("dateOfBirth")); }
			[Export ("setDateOfBirth:", ArgumentSemantic.Copy)]
			set { SetProperty ("setDateOfBirth:", value.GetHandle ()); }
		}

		// @property (copy, nonatomic) NSString * _Nullable firstName;
		public virtual string FirstName {
			[Export ("firstName")]
			get { return CFString.FromHandle (GetProperty ("firstName")); }
			[Export ("setFirstName:")]
			set { SetStringProperty ("setFirstName:", value); }
		}

		// @property (copy, nonatomic) NSString * _Nullable lastName;
		public virtual string LastName {
			[Export ("lastName")]
			get { return CFString.FromHandle (GetProperty ("lastName")); }
			[Export ("setLastName:")]
			set { SetStringProperty ("setLastName:", value); }
		}

		// @property (copy, nonatomic) NSString * _Nullable maidenName;
		public virtual string MaidenName {
			[Export ("maidenName")]
			get { return CFString.FromHandle (GetProperty ("maidenName")); }
			[Export ("setMaidenName:")]
			set { SetStringProperty ("setMaidenName:", value); }
		}

		// +(NSDictionary *)propertyNamesToFormFieldNamesMapping;
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			[Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				// Sent to class_ptr rather than an instance, so IsDirectBinding plays no part and
				// no object needs to be created first.
				return Runtime.GetNSObject<NSDictionary> (ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("propertyNamesToFormFieldNamesMapping")));
			}
		}

		// +(NSString *)rootObjectName;
		public static string RootObjectName {
			[Export ("rootObjectName")]
			get {
				return CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("rootObjectName")));
			}
		}

		// @property (nonatomic, strong) STPVerificationParams * verification;
		public virtual STPVerificationParams Verification {
			[Export ("verification", ArgumentSemantic.Retain)]
			get { return Runtime.GetNSObject<STPVerificationParams> (GetProperty ("verification")); }
			[Export ("setVerification:", ArgumentSemantic.Retain)]
			set { SetProperty ("setVerification:", value.GetHandle ()); }
		}

	}

	// typedef void (^STPShippingMethodsCompletionBlock)(STPShippingStatus, NSError * _Nullable, NSArray<PKShippingMethod *> * _Nullable, PKShippingMethod * _Nullable);
	public unsafe delegate void STPShippingMethodsCompletionBlock (STPShippingStatus arg0, NSError arg1, NSArray<PKShippingMethod> arg2, PKShippingMethod arg3);
}
