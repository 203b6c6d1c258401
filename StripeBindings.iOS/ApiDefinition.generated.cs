/*
 * Exposes a native Objective-C source-owner object to managed code as read-only properties plus
 * one decoding call, all forwarded through the Objective-C runtime. Each member sends its selector
 * to the native instance and turns the returned handle into a managed value: an object wrapper, a
 * dictionary, or a string. The choice between a plain send and a send to the superclass depends on
 * IsDirectBinding, which both constructors set. No managed state is kept besides the cached native
 * class handle, so every read goes to the native object again.
 */
using System.ComponentModel;

using ApiDefinition;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreGraphics;
using SceneKit;
using CoreLocation;
using MapKit;
using AVFoundation;
using CoreImage;
using CoreMedia;
using CoreAnimation;
using ImageIO;

namespace StripeBindings.iOS {
	/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/*" />
	[Register (@"STPSourceOwner", true)]
	public class STPSourceOwner : NSObject, ISTPAPIResponseDecodable {

		/// <summary>
		/// Resolved once, when the type is first used, by looking up the native class by name;
		/// ClassHandle returns it so the runtime knows which native class backs this wrapper.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPSourceOwner");

		// Called when created directly from a managed application, so that ObjC can adjust if needed.
		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/_Append/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPSourceOwner (NSObjectFlag t) : base (t)
		{
			// True only when the concrete type is declared in this binding assembly; a managed
			// subclass from another assembly gets false, so calls below go through
			// objc_msgSendSuper and reach the native implementation instead of being dispatched
			// back into managed overrides.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/_Append/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPSourceOwner (NativeHandle handle) : base (handle)
		{
			// Runs when the runtime wraps an existing native object by its handle, for example
			// from Runtime.GetNSObject; the same direct-binding rule as the other constructor
			// applies.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Overridden so that the runtime uses this type's native class rather than NSObject's when
		/// it creates or looks up native instances.
		/// </summary>
		public override NativeHandle ClassHandle => class_ptr;

		/// <summary>
		/// Sends the native selector with the dictionary's handle and wraps whatever object comes
		/// back.
		/// </summary>
		[Export ("decodedObjectFromAPIResponse:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAPIResponseDecodable? DecodedObjectFromAPIResponse (NSDictionary? response) {
			// A null dictionary yields a zero handle, so the native side receives nil instead of
			// the call throwing.
			var arg0 = response.GetHandle ();
			// A zero handle in the reply gives null rather than an empty wrapper.
			return Runtime.GetNSObject<STPAPIResponseDecodable> (IsDirectBinding
				? Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), arg0)
				: Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), arg0));
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;Address&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAddress? Address {
			// Getter only; the managed side has no setter, so the value can change only on the
			// native side.
			[Export ("address")]
			get {
				// Returns a wrapper for the native address object, or null when the native
				// property is nil.
				return Runtime.GetNSObject<STPAddress> (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("address"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("address")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;AllResponseFields&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary? AllResponseFields {
			// Copy semantics describe the native property; the getter only wraps the handle it
			// gets back and makes no copy of its own.
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				// A new NSDictionary wrapper is requested on each read, so callers should keep the
				// result if they need it more than once.
				return Runtime.GetNSObject<NSDictionary> (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;Email&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Email {
			// Read-only; the string is fetched from the native object each time.
			[Export ("email")]
			get {
				// CFString.FromHandle turns the returned native string into a managed string,
				// giving null for a nil reply.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("email"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("email")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;Name&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Name {
			[Export ("name")]
			get {
				// Same conversion as Email; a nil native name arrives as null.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("name"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("name")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;Phone&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Phone {
			[Export ("phone")]
			get {
				// Same conversion as Email; a nil native phone arrives as null.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("phone"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("phone")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;VerifiedAddress&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPAddress? VerifiedAddress {
			[Export ("verifiedAddress")]
			get {
				// Same wrapping as Address, but it reads the separate verifiedAddress selector, so
				// the two values can differ.
				return Runtime.GetNSObject<STPAddress> (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("verifiedAddress"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("verifiedAddress")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;VerifiedEmail&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? VerifiedEmail {
			[Export ("verifiedEmail")]
			get {
				// Converted like Email but read from verifiedEmail, so it may be null while Email
				// is set.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("verifiedEmail"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("verifiedEmail")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;VerifiedName&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? VerifiedName {
			[Export ("verifiedName")]
			get {
				// Converted like Name but read from verifiedName, so it may be null while Name is
				// set.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("verifiedName"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("verifiedName")));
			}
		}

		/// <include file="Xml/STPSourceOwner.xml" path="/API/Class[@name=&quot;STPSourceOwner&quot;]/Property[@name=&quot;VerifiedPhone&quot;]/*" />
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? VerifiedPhone {
			[Export ("verifiedPhone")]
			get {
				// Converted like Phone but read from verifiedPhone, so it may be null while Phone
				// is set.
				return CFString.FromHandle (IsDirectBinding
					? Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("verifiedPhone"))
					: Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("verifiedPhone")));
			}
		}
	}
}
