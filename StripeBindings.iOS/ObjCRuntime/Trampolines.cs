/*
 * Bridges Objective-C blocks and managed callback delegates for the Stripe completion and error
 * callbacks, in both directions. For each callback, an unmanaged delegate describes the native
 * block signature. A static helper class lets native code run a managed callback: its
 * UnmanagedCallersOnly Invoke pulls the delegate out of the block and turns native handles into
 * managed objects. The matching NID wrapper goes the other way. Its Create turns a native block
 * pointer into a managed delegate, and its Invoke converts managed arguments back to handles and
 * calls the block's own function.
 */
using System;
using System.Runtime.InteropServices;


using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace ObjCRuntime {
	/// <summary>
	/// Holds one unmanaged delegate, one static invoker class and one NID wrapper per callback
	/// type. Every callback below repeats the customer-completion layout and differs only in
	/// argument types and conversions, so a change to that layout has to be repeated for each one.
	/// </summary>
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	internal static unsafe class Trampolines {
		/// <summary>
		/// Cdecl signature of the native block function: the block pointer comes first, then the
		/// customer and error as raw handles. UserDelegateType links this signature to the public
		/// managed delegate type.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPCustomerCompletionBlock))]
		internal unsafe delegate void DSTPCustomerCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPCustomerCompletionBlock {
			/// <summary>
			/// Native code reaches this method when it runs a block built around a managed
			/// STPCustomerCompletionBlock. As an UnmanagedCallersOnly method it can only be called
			/// through a function pointer, never directly from managed code.
			/// </summary>
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				// Recovers the managed delegate stored as the block's target. When no target comes
				// back, the check below skips the call entirely.
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPCustomerCompletionBlock> (block);
				if (del is not null) {
					// Each handle becomes its managed wrapper before the callback runs, customer
					// first and error second, in the same order as the native arguments.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPCustomer> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			/// <summary>
			/// Used when an optional callback is handed to native code. A null callback becomes an
			/// empty default BlockLiteral; any other callback is wrapped by CreateBlock.
			/// </summary>
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPCustomerCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		/// <summary>
		/// Wraps a block received from native code so that managed code can call it as an
		/// STPCustomerCompletionBlock.
		/// </summary>
		internal sealed class NIDSTPCustomerCompletionBlock : TrampolineBlockBase {
			/// <summary>
			/// Function pointer read out of the native block; calling it runs the block's
			/// Objective-C body.
			/// </summary>
			Trampolines.DSTPCustomerCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPCustomerCompletionBlock (BlockLiteral* block) : base (block)
			{
				// Read once at construction, so each later Invoke calls straight into the block's
				// function without looking it up again.
				this.invoker = block->GetDelegateForBlock<DSTPCustomerCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPCustomerCompletionBlock? Create (IntPtr block)
			{
				// A zero pointer means the native side supplied no block, so the managed callback
				// is null.
				if (block == IntPtr.Zero) return null;
				// A block that was itself created from a managed delegate yields that same
				// delegate. For example, a callback passed to native code and then handed back
				// comes out as the original delegate, not as a wrapper around a wrapper.
				global::StripeBindings.iOS.STPCustomerCompletionBlock? del = (global::StripeBindings.iOS.STPCustomerCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Otherwise a new wrapper holds the block pointer, and the returned delegate
				// points at that wrapper's Invoke.
				return del ?? new global::StripeBindings.iOS.STPCustomerCompletionBlock (new NIDSTPCustomerCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			/// <summary>
			/// Reverse of the static Invoke above: managed objects go in, raw handles go out to the
			/// block function.
			/// </summary>
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPCustomer arg0, global::Foundation.NSError arg1)
			{
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				// The block pointer is passed first, because a block function receives its own
				// block as the leading argument; the customer and error handles follow in
				// declaration order.
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Single-argument shape for error-only callbacks: just one error handle follows the block
		/// pointer. Its NID wrapper is the proxy that ApiProtocols names for the completion
		/// argument of the add-card delegate calls.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPErrorBlock))]
		internal unsafe delegate void DSTPErrorBlock (IntPtr block, NativeHandle arg0);
		internal static partial class SDSTPErrorBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0)
			{
				// Finds the managed STPErrorBlock stored in the block, if there is one.
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPErrorBlock> (block);
				if (del is not null) {
					// The lone handle is converted to an NSError; this shape carries no result
					// object.
					del (Runtime.GetNSObject<global::Foundation.NSError> (arg0)!);
				}
			}
			/// <summary>
			/// A null callback maps to an empty block, the same as in the customer variant.
			/// </summary>
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPErrorBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPErrorBlock : TrampolineBlockBase {
			Trampolines.DSTPErrorBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPErrorBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPErrorBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPErrorBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				// Returns the original managed error callback when this block was built from one.
				global::StripeBindings.iOS.STPErrorBlock? del = (global::StripeBindings.iOS.STPErrorBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Otherwise wraps the native block so that calling the delegate runs its native
				// body.
				return del ?? new global::StripeBindings.iOS.STPErrorBlock (new NIDSTPErrorBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::Foundation.NSError arg0)
			{
				// Only the error handle has to be produced before the block function is called.
				var narg0 = arg0.GetHandle ();
				invoker (BlockPointer, narg0);
			}
		}

		/// <summary>
		/// Two-handle layout carrying an STPFile and an error, handled exactly like the customer
		/// completion.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPFileCompletionBlock))]
		internal unsafe delegate void DSTPFileCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPFileCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPFileCompletionBlock> (block);
				if (del is not null) {
					// The first handle becomes an STPFile and the second an NSError, both before
					// the callback is called.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPFile> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPFileCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPFileCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPFileCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPFileCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPFileCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPFileCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPFileCompletionBlock? del = (global::StripeBindings.iOS.STPFileCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Uses the existing managed delegate if the block wraps one; otherwise it builds a
				// new NIDSTPFileCompletionBlock around the native block.
				return del ?? new global::StripeBindings.iOS.STPFileCompletionBlock (new NIDSTPFileCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPFile arg0, global::Foundation.NSError arg1)
			{
				// The file and error handles are taken in argument order and passed after the
				// block pointer.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Completion whose result arrives as an NSDictionary rather than a specific Stripe model
		/// type, paired with an error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPJSONResponseCompletionBlock))]
		internal unsafe delegate void DSTPJSONResponseCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPJSONResponseCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPJSONResponseCompletionBlock> (block);
				if (del is not null) {
					// The first handle is looked up as an NSDictionary and the second as an
					// NSError before the callback runs.
					del (Runtime.GetNSObject<global::Foundation.NSDictionary> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPJSONResponseCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPJSONResponseCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPJSONResponseCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPJSONResponseCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPJSONResponseCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPJSONResponseCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPJSONResponseCompletionBlock? del = (global::StripeBindings.iOS.STPJSONResponseCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Same round-trip rule: a block built from a managed callback returns that
				// callback unchanged.
				return del ?? new global::StripeBindings.iOS.STPJSONResponseCompletionBlock (new NIDSTPJSONResponseCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::Foundation.NSDictionary arg0, global::Foundation.NSError arg1)
			{
				// Converts the dictionary and error back to handles for the native block function.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Two-handle layout for a payment intent result and an error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPPaymentIntentCompletionBlock))]
		internal unsafe delegate void DSTPPaymentIntentCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPPaymentIntentCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPPaymentIntentCompletionBlock> (block);
				if (del is not null) {
					// The payment intent handle becomes an STPPaymentIntent, and the error handle
					// becomes an NSError.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPPaymentIntent> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPPaymentIntentCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPPaymentIntentCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPPaymentIntentCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPPaymentIntentCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPPaymentIntentCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPPaymentIntentCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPPaymentIntentCompletionBlock? del = (global::StripeBindings.iOS.STPPaymentIntentCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Reuses the managed delegate behind the block when there is one; otherwise it
				// wraps the native block.
				return del ?? new global::StripeBindings.iOS.STPPaymentIntentCompletionBlock (new NIDSTPPaymentIntentCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPPaymentIntent arg0, global::Foundation.NSError arg1)
			{
				// Both managed arguments are reduced to handles, and the block pointer is passed
				// ahead of them.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Two-handle layout for a payment method result and an error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPPaymentMethodCompletionBlock))]
		internal unsafe delegate void DSTPPaymentMethodCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPPaymentMethodCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPPaymentMethodCompletionBlock> (block);
				if (del is not null) {
					// The payment method handle becomes an STPPaymentMethod, followed by the error
					// as an NSError.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPPaymentMethod> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPPaymentMethodCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPPaymentMethodCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPPaymentMethodCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPPaymentMethodCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPPaymentMethodCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPPaymentMethodCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPPaymentMethodCompletionBlock? del = (global::StripeBindings.iOS.STPPaymentMethodCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// A zero pointer gives null above; a known block gives its managed delegate;
				// anything else gets a new wrapper.
				return del ?? new global::StripeBindings.iOS.STPPaymentMethodCompletionBlock (new NIDSTPPaymentMethodCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPPaymentMethod arg0, global::Foundation.NSError arg1)
			{
				// Handles are taken from the payment method and the error in that order for the
				// native call.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// The widest signature: a status as a native unsigned integer, then an error, an array of
		/// PassKit shipping methods and a single shipping method.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPShippingMethodsCompletionBlock))]
		internal unsafe delegate void DSTPShippingMethodsCompletionBlock (IntPtr block, nuint arg0, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);
		internal static partial class SDSTPShippingMethodsCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, nuint arg0, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3)
			{
				// Looks up the managed STPShippingMethodsCompletionBlock held by the block.
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPShippingMethodsCompletionBlock> (block);
				if (del is not null) {
					// The status goes from nuint through ulong to the enum, so a native value of 2
					// arrives as the enum member whose value is 2. CFArray.ArrayFromHandle reads
					// the array handle into a managed PKShippingMethod array, while the single
					// method and the error go through GetNSObject.
					del ((StripeBindings.iOS.STPShippingStatus) (ulong) arg0, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!, CoreFoundation.CFArray.ArrayFromHandle<global::PassKit.PKShippingMethod> (arg2), Runtime.GetNSObject<global::PassKit.PKShippingMethod> (arg3)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPShippingMethodsCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPShippingMethodsCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPShippingMethodsCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPShippingMethodsCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPShippingMethodsCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPShippingMethodsCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPShippingMethodsCompletionBlock? del = (global::StripeBindings.iOS.STPShippingMethodsCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Same creation rule as the other wrappers: null for a zero pointer, the original
				// delegate for a managed-built block, else a new wrapper.
				return del ?? new global::StripeBindings.iOS.STPShippingMethodsCompletionBlock (new NIDSTPShippingMethodsCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPShippingStatus arg0, global::Foundation.NSError arg1, global::PassKit.PKShippingMethod[] arg2, global::PassKit.PKShippingMethod arg3)
			{
				// The error and single-method handles are taken first. The array needs a temporary
				// NSArray built from its elements, and a null managed array stays null instead of
				// becoming an empty NSArray.
				var narg1 = arg1.GetHandle ();
				var narg3 = arg3.GetHandle ();
				var nsa2 = arg2 is null ? null : NSArray.FromNSObjects<global::PassKit.PKShippingMethod> (arg2);
				// The enum is widened back through ulong to nuint, the reverse of the cast on the
				// native-to-managed path. Arguments are passed in native order: status, error,
				// array, single method.
				invoker (BlockPointer, (nuint) (ulong) arg0, narg1, nsa2.GetHandle (), narg3);
				// The temporary NSArray is created and disposed within this one call, so it is
				// released as soon as the native function returns.
				if (nsa2 is not null) ((NSObject) nsa2).Dispose ();
			}
		}

		/// <summary>
		/// Two-handle layout for an STPSource result and an error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPSourceCompletionBlock))]
		internal unsafe delegate void DSTPSourceCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPSourceCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPSourceCompletionBlock> (block);
				if (del is not null) {
					// The source handle becomes an STPSource and the error handle an NSError
					// before the callback runs.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPSource> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPSourceCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPSourceCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPSourceCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPSourceCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPSourceCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPSourceCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPSourceCompletionBlock? del = (global::StripeBindings.iOS.STPSourceCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Returns the managed source callback behind the block, or a new wrapper around
				// the native block.
				return del ?? new global::StripeBindings.iOS.STPSourceCompletionBlock (new NIDSTPSourceCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPSource arg0, global::Foundation.NSError arg1)
			{
				// Converts the source and error back to handles, keeping them in argument order.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Two-handle layout for an STPToken result and an error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPTokenCompletionBlock))]
		internal unsafe delegate void DSTPTokenCompletionBlock (IntPtr block, NativeHandle arg0, NativeHandle arg1);
		internal static partial class SDSTPTokenCompletionBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, NativeHandle arg0, NativeHandle arg1)
			{
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPTokenCompletionBlock> (block);
				if (del is not null) {
					// The token handle becomes an STPToken and the error handle an NSError, in
					// native argument order.
					del (Runtime.GetNSObject<global::StripeBindings.iOS.STPToken> (arg0)!, Runtime.GetNSObject<global::Foundation.NSError> (arg1)!);
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPTokenCompletionBlock? callback)
			{
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPTokenCompletionBlock : TrampolineBlockBase {
			Trampolines.DSTPTokenCompletionBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPTokenCompletionBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPTokenCompletionBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPTokenCompletionBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPTokenCompletionBlock? del = (global::StripeBindings.iOS.STPTokenCompletionBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// A block that round-tripped from managed code yields its original delegate; any
				// other block is wrapped.
				return del ?? new global::StripeBindings.iOS.STPTokenCompletionBlock (new NIDSTPTokenCompletionBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (global::StripeBindings.iOS.STPToken arg0, global::Foundation.NSError arg1)
			{
				// The token and error are reduced to handles and passed after the block pointer.
				var narg0 = arg0.GetHandle ();
				var narg1 = arg1.GetHandle ();
				invoker (BlockPointer, narg0, narg1);
			}
		}

		/// <summary>
		/// Zero-argument callback: the native function takes only the block pointer.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::StripeBindings.iOS.STPVoidBlock))]
		internal unsafe delegate void DSTPVoidBlock (IntPtr block);
		internal static partial class SDSTPVoidBlock {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block)
			{
				// The block target is the only thing to recover; there are no arguments to
				// convert.
				var del = BlockLiteral.GetTarget<global::StripeBindings.iOS.STPVoidBlock> (block);
				if (del is not null) {
					// Called with no arguments, and only when a managed target exists.
					del ();
				}
			}
			internal static BlockLiteral CreateNullableBlock (global::StripeBindings.iOS.STPVoidBlock? callback)
			{
				// A null callback becomes an empty default block, so native code receives no block
				// at all.
				if (callback is null) return default (BlockLiteral); else return CreateBlock (callback);
			}
		}

		internal sealed class NIDSTPVoidBlock : TrampolineBlockBase {
			Trampolines.DSTPVoidBlock invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDSTPVoidBlock (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DSTPVoidBlock> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe global::StripeBindings.iOS.STPVoidBlock? Create (IntPtr block)
			{
				if (block == IntPtr.Zero) return null;
				global::StripeBindings.iOS.STPVoidBlock? del = (global::StripeBindings.iOS.STPVoidBlock) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Returns the existing managed delegate or wraps the native block, the same as
				// every other callback type.
				return del ?? new global::StripeBindings.iOS.STPVoidBlock (new NIDSTPVoidBlock ((BlockLiteral*) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke ()
			{
				// Only the block's own pointer is passed, which is all this native function
				// expects.
				invoker (BlockPointer);
			}
		}
	}
}
