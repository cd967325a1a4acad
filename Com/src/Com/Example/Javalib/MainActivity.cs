/*
 * Presents the Java class com/example/javalib/MainActivity to managed code as an Activity peer.
 * One static JniPeerMembers object resolves that class and routes the constructor and static call
 * through JNI; the class reference, threshold and member properties all read from it. The public
 * constructor creates the Java object only when no handle is attached.
 */
using System;
using Android.App;
using Android.Runtime;

namespace Com.Example.Javalib
{
	[global::Android.Runtime.RegisterAttribute ("com/example/javalib/MainActivity", DoNotGenerateAcw=true)]
	public class MainActivity : global::Android.App.Activity {
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/example/javalib/MainActivity", typeof (MainActivity));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}
		protected MainActivity (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe MainActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached, so none is created.
			if (Handle != IntPtr.Zero)
				return;

			// Zero-length, matching the no-argument ()V signature.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [0];
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), __args);
			// Takes ownership of the new local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
		}

		public static new unsafe int ActionSettings {
			[global::Android.Runtime.RegisterAttribute ("GetActionSettings", "()I", "")]
			get {
				const string __id = "GetActionSettings.()I";
				return _members.StaticMethods.InvokeInt32Method (__id, null);
			}
		}

	}
}
