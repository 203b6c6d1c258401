/*
 * Exposes a native STPFile as a managed object. Its id, purpose, size, type, creation date and raw
 * response dictionary are read-only getters, and each one sends a single Objective-C message.
 * DecodedObjectFromAPIResponse hands a response dictionary to native decoding and returns whatever
 * object comes back. StringFromPurpose is a class-level message that turns a purpose value into
 * its string form. Every instance path picks a direct send or a superclass send by
 * IsDirectBinding, which each constructor sets.
 */
using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using Security;
using UIKit;

namespace StripeBindings.iOS {
	[Register("STPFile", true)]
	public unsafe class STPFile : NSObject, ISTPAPIResponseDecodable {
				/// <summary>
				/// The handle is looked up once by name. StringFromPurpose sends to it directly
				/// because that message targets the class, not an instance.
				/// </summary>
				[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("STPFile");
		
		public override NativeHandle ClassHandle => class_ptr;
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public STPFile () : base (NSObjectFlag.Empty)
		{
			// This is false for subclasses defined outside this assembly, so their messages go to
			// the native superclass implementation rather than back into their own overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPFile (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPFile (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("decodedObjectFromAPIResponse:")]
		public virtual STPAPIResponseDecodable DecodedObjectFromAPIResponse (NSDictionary? response)
		{
			// A null dictionary becomes a zero handle and is passed on as nil. The result is null
			// if native code returns nil.
			var arg0 = response.GetHandle ();
			STPAPIResponseDecodable ret;
			if (IsDirectBinding) {
				ret = global::ObjCRuntime.Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), arg0));
			} else {
				ret = global::ObjCRuntime.Runtime.GetNSObject<STPAPIResponseDecodable> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("decodedObjectFromAPIResponse:"), arg0));
			}
			return ret;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("stringFromPurpose:")]
		public static string StringFromPurpose (STPFilePurpose purpose)
		{
			
			// The enum is widened to long and then to a native-sized integer, so a purpose with
			// value 3 is sent as 3. A nil native string comes back as null.
			return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_IntPtr (class_ptr, Selector.GetHandle ("stringFromPurpose:"), (IntPtr) (long) purpose));
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AllResponseFields {
			[Export ("allResponseFields", ArgumentSemantic.Copy)]
			get {
				NSDictionary ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("allResponseFields")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDictionary> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("allResponseFields")));
				}
				return ret;
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDate? Created {
			[Export ("created")]
			get {
				NSDate ret;
				if (IsDirectBinding) {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("created")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSDate> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("created")));
				}
				return ret;
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? FileId {
			[Export ("fileId")]
			get {
				if (IsDirectBinding) {
					// The native string is converted to a managed string, and a nil id gives null.
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("fileId")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("fileId")));
				}
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual STPFilePurpose Purpose {
			[Export ("purpose")]
			get {
				STPFilePurpose ret;
				if (IsDirectBinding) {
					// The native integer is narrowed through long into the enum with no range
					// check. An unknown native value such as 99 still comes back as
					// (STPFilePurpose)99.
					ret = (STPFilePurpose) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("purpose"));
				} else {
					ret = (STPFilePurpose) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("purpose"));
				}
				return ret;
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSNumber? Size {
			[Export ("size")]
			get {
				NSNumber ret;
				if (IsDirectBinding) {
					// Size stays an NSNumber, so a nil size gives null, distinct from a number
					// holding zero.
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("size")));
				} else {
					ret = global::ObjCRuntime.Runtime.GetNSObject<NSNumber> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("size")));
				}
				return ret;
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string? Type {
			[Export ("type")]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("type")));
				} else {
					return CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("type")));
				}
			}
		}
		
	}
}
