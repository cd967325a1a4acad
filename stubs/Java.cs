// Stand-in for the Android runtime's managed API, which no registry serves: Java.Lang.Object and the
// Java.Interop members that this project's bindings call, working on the JDK's JVM through
// Android.Runtime.JNIEnv.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object : IJavaObject
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));
		static readonly List<Object> peers = new ();

		/// <summary>Makes the Java peer: an object of the Java class that this type's [Register] names.</summary>
		public unsafe Object ()
		{
			var r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer) => SetHandle (handle, transfer);

		/// <summary>A global reference to the Java object.</summary>
		public IntPtr Handle { get; private set; }

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value == IntPtr.Zero ? IntPtr.Zero : JNIEnv.NewGlobalRef (value);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (value);
		}

		internal static void AddPeer (Object peer)
		{
			lock (peers)
				peers.Add (peer);
		}

		public static T? GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> GetObject<T> (handle, transfer);

		/// <summary>
		/// The managed peer of the Java object, else a new wrapper: T itself, or for an interface the
		/// invoker that its [Register] names third.
		/// </summary>
		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			Object? peer;
			lock (peers)
				peer = peers.Find (p => JNIEnv.IsSameObject (p.Handle, handle));
			if (peer != null) {
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef (handle);
				return (T) (object) peer;
			}
			var type = typeof (T).IsInterface ? typeof (T).Assembly.GetType (typeof (T).GetCustomAttribute<RegisterAttribute> ()!.Connector!, true)! : typeof (T);
			return (T) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [handle, transfer], null)!;
		}
	}
}

namespace Java.Interop
{
	public class JniPeerMembers
	{
		readonly string jniPeerTypeName;
		readonly ConcurrentDictionary<string, IntPtr> methods = new ();
		JniType? jniPeerType;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			this.jniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
		}

		public JniType JniPeerType => jniPeerType ??= new JniType (new JniObjectReference (JNIEnv.FindClass (jniPeerTypeName)));

		public Type ManagedPeerType { get; }

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		/// <summary>The method that a "name.signature" id names, looked up once on this class.</summary>
		internal IntPtr MethodId (string id, bool isStatic) => methods.GetOrAdd (id, static (key, lookup) => {
			int dot = key.IndexOf ('.');
			return JNIEnv.GetMethodID (lookup.members.JniPeerType.PeerReference.Handle, key [..dot], key [(dot + 1)..], lookup.isStatic);
		}, (members: this, isStatic));
	}

	public sealed record JniType (JniObjectReference PeerReference);

	public readonly record struct JniObjectReference (IntPtr Handle);

	public sealed unsafe class JniInstanceMethods
	{
		static readonly ConcurrentDictionary<Type, IntPtr> subclasses = new ();
		readonly JniPeerMembers members;

		internal JniInstanceMethods (JniPeerMembers members) => this.members = members;

		/// <summary>
		/// A pending Java exception surfaces from this call as a plain System.Exception carrying
		/// only the Java object's toString text. On Android it arrives instead as a
		/// Java.Lang.Throwable that wraps the Java exception.
		/// </summary>
		public void InvokeAbstractVoidMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
			=> JNIEnv.CallVoidMethod (self.Handle, members.MethodId (encodedMember, false), parameters);

		public int InvokeAbstractInt32Method (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
			=> JNIEnv.CallIntMethod (self.Handle, members.MethodId (encodedMember, false), parameters);

		/// <summary>A new Java object of this class, or for a managed subclass of the class that its [Register] names.</summary>
		public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
		{
			var cls = declaringType == members.ManagedPeerType ? members.JniPeerType.PeerReference.Handle : subclasses.GetOrAdd (declaringType, JNIEnv.RegisterType);
			return new JniObjectReference (JNIEnv.NewObject (cls, constructorSignature, parameters));
		}

		public void FinishCreateInstance (string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters)
			=> Java.Lang.Object.AddPeer (self);
	}

	public sealed unsafe class JniStaticMethods
	{
		readonly JniPeerMembers members;

		internal JniStaticMethods (JniPeerMembers members) => this.members = members;

		public int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters)
			=> JNIEnv.CallStaticIntMethod (members.JniPeerType.PeerReference.Handle, members.MethodId (encodedMember, true), parameters);
	}

	/// <summary>One JNI jvalue.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		/// <summary>
		/// This stub overlays only int, float and reference values. The real JniArgumentValue also
		/// has constructors for bool, sbyte, char, short, long, double and JniObjectReference. A
		/// binding that passes any of those types will not compile against this stub.
		/// </summary>
		[FieldOffset (0)] int i;
		[FieldOffset (0)] float f;
		[FieldOffset (0)] IntPtr l;

		public JniArgumentValue (int value) => i = value;

		public JniArgumentValue (float value) => f = value;

		public JniArgumentValue (IntPtr value) => l = value;
	}
}
