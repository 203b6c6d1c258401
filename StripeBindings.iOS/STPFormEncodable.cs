/*
 * Abstract managed base for objects that implement the native form-encoding protocol. The protocol
 * covers extra API parameters, a map from property names to form field names, and a root object
 * name. Every member here throws ModelNotImplementedException, so a subclass must supply each
 * member that native code asks for. IsDirectBinding is fixed at false so init is sent to the
 * superclass.
 */
using System.ComponentModel;
using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace StripeBindings.iOS {
	[Model][Protocol]
	[Register("ApiDefinition__StripeBindings_iOS_STPFormEncodable", false)]
	public abstract unsafe class STPFormEncodable : NSObject, ISTPFormEncodable {
				[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		protected STPFormEncodable () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = false;
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected STPFormEncodable (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = false;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal STPFormEncodable (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = false;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSDictionary AdditionalAPIParameters {
			[Export ("additionalAPIParameters", ArgumentSemantic.Copy)]
			get {
				// Throwing marks the member as not provided. A subclass must override both
				// accessors for native code to read and set the parameters.
				throw new ModelNotImplementedException ();
			}
			
			[Export ("setAdditionalAPIParameters:", ArgumentSemantic.Copy)]
			set {
				throw new ModelNotImplementedException ();
			}
		}
		
		/// <summary>
		/// This property is static, so a subclass cannot override it, and calling it on this type
		/// always throws. RootObjectName below behaves the same way.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary PropertyNamesToFormFieldNamesMapping {
			[Export ("propertyNamesToFormFieldNamesMapping")]
			get {
				throw new ModelNotImplementedException ();
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static string RootObjectName {
			[Export ("rootObjectName")]
			get {
				throw new ModelNotImplementedException ();
			}
		}
		
	}
}
