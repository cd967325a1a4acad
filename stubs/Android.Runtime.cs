// Stand-in for the Android runtime's managed API, which no registry serves: the Android.Runtime and
// Android.App members that this project's bindings call. It does the real work on the JDK's own JVM,
// loaded into this process through JNI; the order of the JNI function tables is that of the JDK's
// include/jni.h.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Java.Interop;

namespace Android.Runtime
{
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) => Name = name;

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string? Signature { get; }
		public string? Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public interface IJavaObject
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) {}
	}

	public static class AndroidRuntimeInternal
	{
		// This host has no second garbage collector, so there is no bridge to wait for.
		public static void WaitForBridgeProcessing () {}
	}

	public static class AndroidEnvironmentInternal
	{
		// Leaves the exception pending in Java, which sees it thrown when the native method returns.
		public static void UnhandledException (Exception e) => JNIEnv.ThrowNew ("java/lang/RuntimeException", e.Message);
	}

	public static unsafe class JNIEnv
	{
		static readonly IntPtr vm = CreateJavaVM ();
		static readonly ConcurrentDictionary<string, IntPtr> classes = new ();
		[ThreadStatic] static IntPtr env;

		static IntPtr Env {
			get {
				if (env == IntPtr.Zero) {
					IntPtr attached;
					var attach = (delegate* unmanaged<IntPtr, IntPtr*, IntPtr, int>) (*(IntPtr**) vm) [4];
					Check (attach (vm, &attached, IntPtr.Zero), "AttachCurrentThread");
					env = attached;
				}
				return env;
			}
		}

		static IntPtr Function (int index) => (*(IntPtr**) Env) [index];

		public static IntPtr NewString (string? text)
		{
			if (text == null)
				return IntPtr.Zero;
			fixed (char* chars = text)
				return Checked (((delegate* unmanaged<IntPtr, char*, int, IntPtr>) Function (163)) (Env, chars, text.Length));
		}

		public static string? GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			int length = ((delegate* unmanaged<IntPtr, IntPtr, int>) Function (164)) (Env, value);
			char* chars = ((delegate* unmanaged<IntPtr, IntPtr, byte*, char*>) Function (165)) (Env, value, null);
			var text = new string (chars, 0, length);
			((delegate* unmanaged<IntPtr, IntPtr, char*, void>) Function (166)) (Env, value, chars);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return text;
		}

		public static void DeleteLocalRef (IntPtr handle) => ((delegate* unmanaged<IntPtr, IntPtr, void>) Function (23)) (Env, handle);

		/// <summary>The JNI name of the Java object's class, such as "java/lang/String".</summary>
		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			var cls = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Function (31)) (Env, jobject);
			var name = CallStringMethod (cls, "java/lang/Class", "getName")!;
			DeleteLocalRef (cls);
			return name.Replace ('.', '/');
		}

		internal static IntPtr NewGlobalRef (IntPtr handle) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Function (21)) (Env, handle);

		internal static bool IsSameObject (IntPtr a, IntPtr b) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, byte>) Function (24)) (Env, a, b) != 0;

		/// <summary>A global reference to the class, found once.</summary>
		internal static IntPtr FindClass (string name) => classes.GetOrAdd (name, n => {
			IntPtr local;
			fixed (byte* utf8 = Utf8 (n))
				local = Checked (((delegate* unmanaged<IntPtr, byte*, IntPtr>) Function (6)) (Env, utf8));
			var global = NewGlobalRef (local);
			DeleteLocalRef (local);
			return global;
		});

		internal static IntPtr GetMethodID (IntPtr cls, string name, string signature, bool isStatic)
		{
			fixed (byte* n = Utf8 (name), s = Utf8 (signature))
				return Checked (((delegate* unmanaged<IntPtr, IntPtr, byte*, byte*, IntPtr>) Function (isStatic ? 113 : 33)) (Env, cls, n, s));
		}

		internal static IntPtr NewObject (IntPtr cls, string signature, JniArgumentValue* args)
			=> Checked (((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) Function (30)) (Env, cls, GetMethodID (cls, "<init>", signature, false), args));

		internal static void CallVoidMethod (IntPtr obj, IntPtr method, JniArgumentValue* args)
		{
			((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, void>) Function (63)) (Env, obj, method, args);
			ThrowPending ();
		}

		internal static int CallIntMethod (IntPtr obj, IntPtr method, JniArgumentValue* args)
			=> Checked (((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, int>) Function (51)) (Env, obj, method, args));

		internal static int CallStaticIntMethod (IntPtr cls, IntPtr method, JniArgumentValue* args)
			=> Checked (((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, int>) Function (131)) (Env, cls, method, args));

		internal static void ThrowNew (string cls, string message)
		{
			fixed (byte* utf8 = Utf8 (message))
				((delegate* unmanaged<IntPtr, IntPtr, byte*, int>) Function (14)) (Env, FindClass (cls), utf8);
		}

		/// <summary>
		/// Finds the Java class that a managed type's [Register] names and registers its native methods:
		/// each [Register] connector of the type's interfaces, "Get&lt;X&gt;Handler:type, assembly", names the
		/// type whose UnmanagedCallersOnly n_&lt;X&gt;_mm_wrapper is the entry for that Java method.
		/// </summary>
		internal static IntPtr RegisterType (Type type)
		{
			var cls = FindClass (type.GetCustomAttribute<RegisterAttribute> ()!.Name);
			var natives = (from i in type.GetInterfaces ()
				from m in i.GetMethods ()
				let r = m.GetCustomAttribute<RegisterAttribute> ()
				where r?.Connector?.Contains (':') == true
				select r).ToArray ();
			var table = new IntPtr [natives.Length * 3];
			for (int k = 0; k < natives.Length; k++) {
				var connector = natives [k].Connector!.Split (':', 2);
				var wrapper = Type.GetType (connector [1], true)!.GetMethod ($"n_{connector [0] [3..^7]}_mm_wrapper", BindingFlags.Static | BindingFlags.NonPublic)!;
				table [k * 3] = Marshal.StringToCoTaskMemUTF8 (natives [k].Name);
				table [k * 3 + 1] = Marshal.StringToCoTaskMemUTF8 (natives [k].Signature);
				table [k * 3 + 2] = wrapper.MethodHandle.GetFunctionPointer ();
			}
			if (natives.Length > 0)
				fixed (IntPtr* methods = table)
					Checked (((delegate* unmanaged<IntPtr, IntPtr, IntPtr*, int, int>) Function (215)) (Env, cls, methods, natives.Length));
			return cls;
		}

		static T Checked<T> (T result)
		{
			ThrowPending ();
			return result;
		}

		/// <summary>Clears a pending Java exception and throws it as a managed one with its text.</summary>
		static void ThrowPending ()
		{
			var e = ((delegate* unmanaged<IntPtr, IntPtr>) Function (15)) (Env);
			if (e == IntPtr.Zero)
				return;
			((delegate* unmanaged<IntPtr, void>) Function (17)) (Env);
			var text = CallStringMethod (e, "java/lang/Object", "toString");
			DeleteLocalRef (e);
			throw new Exception (text);
		}

		static string? CallStringMethod (IntPtr obj, string cls, string name)
		{
			var method = GetMethodID (FindClass (cls), name, "()Ljava/lang/String;", false);
			var value = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) Function (36)) (Env, obj, method, null);
			return GetString (value, JniHandleOwnership.TransferLocalRef);
		}

		static byte[] Utf8 (string text) => Encoding.UTF8.GetBytes (text + "\0");

		static void Check (int result, string call)
		{
			if (result != 0)
				throw new InvalidOperationException ($"{call} failed: {result}");
		}

		/// <summary>Loads libjvm once and creates the JVM with every jar beside the program on its class path.</summary>
		static IntPtr CreateJavaVM ()
		{
			var create = (delegate* unmanaged<IntPtr*, IntPtr*, JavaVMInitArgs*, int>) NativeLibrary.GetExport (NativeLibrary.Load (LibJvmPath ()), "JNI_CreateJavaVM");
			var classPath = "-Djava.class.path=" + string.Join (':', Directory.GetFiles (AppContext.BaseDirectory, "*.jar"));
			var options = stackalloc IntPtr [] { Marshal.StringToCoTaskMemUTF8 (classPath), IntPtr.Zero };
			var args = new JavaVMInitArgs { Version = 0x00010008, OptionCount = 1, Options = (IntPtr) options };
			IntPtr created, createdEnv;
			Check (create (&created, &createdEnv, &args), "JNI_CreateJavaVM");
			return created;
		}

		/// <summary>libjvm of the JDK at JAVA_HOME, else of the one whose java is on PATH.</summary>
		static string LibJvmPath ()
		{
			var home = Environment.GetEnvironmentVariable ("JAVA_HOME");
			if (string.IsNullOrEmpty (home)) {
				var java = (Environment.GetEnvironmentVariable ("PATH") ?? "").Split (':').Select (dir => Path.Combine (dir, "java")).FirstOrDefault (File.Exists)
					?? throw new DllNotFoundException ("No JDK found: set JAVA_HOME or put java on PATH.");
				home = Path.GetDirectoryName (Path.GetDirectoryName (new FileInfo (java).ResolveLinkTarget (true)?.FullName ?? java));
			}
			return Path.Combine (home!, "lib", "server", "libjvm.so");
		}

		struct JavaVMInitArgs
		{
			public int Version;
			public int OptionCount;
			public IntPtr Options;
			public byte IgnoreUnrecognized;
		}
	}
}

namespace Android.App
{
	public class Activity : Java.Lang.Object
	{
		protected Activity (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
