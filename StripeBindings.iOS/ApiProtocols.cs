/*
 * Declares the managed interfaces for two Objective-C protocols: one for objects decoded from an
 * API response dictionary, and one for the delegate of the add-card view controller. Each Protocol
 * attribute ties an interface to its Objective-C name and wrapper type. The ProtocolMember
 * attributes list every selector, including optional ones that the interface bodies do not
 * declare. The completion arguments of those optional delegate calls are bridged through the
 * NIDSTPErrorBlock proxy in Trampolines.
 */
using System;

using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

#nullable enable

namespace StripeBindings.iOS {
	/// <summary>
	/// Both members listed here are required, so each one also appears in the interface body below.
	/// </summary>
	[Protocol (Name = "STPAPIResponseDecodable", WrapperType = typeof (STPAPIResponseDecodableWrapper))]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "DecodedObjectFromAPIResponse", Selector = "decodedObjectFromAPIResponse:", ReturnType = typeof (STPAPIResponseDecodable), ParameterType = new Type [] { typeof (NSDictionary) }, ParameterByRef = new bool [] { false })]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "AllResponseFields", Selector = "allResponseFields", PropertyType = typeof (NSDictionary), GetterSelector = "allResponseFields", ArgumentSemantic = ArgumentSemantic.Copy)]
	public interface ISTPAPIResponseDecodable : INativeObject, IDisposable {
		// Bound to the decodedObjectFromAPIResponse: selector, which takes a single dictionary
		// passed by value, as the false ParameterByRef entry states.
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("decodedObjectFromAPIResponse:")]
		[Preserve (Conditional = true)]
		STPAPIResponseDecodable? DecodedObjectFromAPIResponse (NSDictionary? response);

		// Conditional preservation keeps this property only when the linker keeps the interface
		// that declares it.
		[Preserve (Conditional = true)]
		NSDictionary? AllResponseFields {
			// The Copy semantic on the getter matches the ArgumentSemantic.Copy given for
			// allResponseFields in the protocol member entry.
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get;
		}
	}

	/// <summary>
	///  <c>STPAddCardViewControllerDelegate</c> is a delegate for the <see cref="STPAddCardViewController" />.
	/// </summary>
	/// <remarks>
	///    <para>
	///       When the client takes any action (saving a card or just cancelling to go back), the controller informs the
	///       delegate via <see cref="StripeBindings.iOS.ISTPAddCardViewControllerDelegate.AddCardViewControllerDidCancel" /> and
	///       <c>AddCardViewController</c>.
	///   </para>
	/// </remarks>
	[Protocol (Name = "STPAddCardViewControllerDelegate", WrapperType = typeof (STPAddCardViewControllerDelegateWrapper))]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "AddCardViewControllerDidCancel", Selector = "addCardViewControllerDidCancel:", ParameterType = new Type [] { typeof (STPAddCardViewController) }, ParameterByRef = new bool [] { false })]
	[ProtocolMember (IsRequired = false, IsProperty = false, IsStatic = false, Name = "AddCardViewController", Selector = "addCardViewController:didCreateToken:completion:", ParameterType = new Type [] { typeof (STPAddCardViewController), typeof (STPToken), typeof (STPErrorBlock) }, ParameterByRef = new bool [] { false, false, false }, ParameterBlockProxy = new Type? [] { null, null, typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock) })]
	[ProtocolMember (IsRequired = false, IsProperty = false, IsStatic = false, Name = "AddCardViewController", Selector = "addCardViewController:didCreateSource:completion:", ParameterType = new Type [] { typeof (STPAddCardViewController), typeof (STPSource), typeof (STPErrorBlock) }, ParameterByRef = new bool [] { false, false, false }, ParameterBlockProxy = new Type? [] { null, null, typeof (ObjCRuntime.Trampolines.NIDSTPErrorBlock) })]
	public interface ISTPAddCardViewControllerDelegate : INativeObject, IDisposable {
		// Only the required cancel callback is declared in the body. The two optional
		// addCardViewController overloads, for a created token or a created source, exist only in
		// the ProtocolMember entries above. Their STPErrorBlock completion is proxied by
		// NIDSTPErrorBlock.
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("addCardViewControllerDidCancel:")]
		[Preserve (Conditional = true)]
		void AddCardViewControllerDidCancel (STPAddCardViewController addCardViewController);
	}
}
