// The start: uses both parts as an application would and prints what each job returns.
using System;
using Android.Runtime;
using Com.Example.Javalib;
using Java.Interop;
using Test.Bindings;
using TestNativeLib;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// Peer members for the Java class example/JavaCursor, bound to ICursor, which
		/// NewJavaCursor uses to call its (String) constructor.
		/// </summary>
		static readonly JniPeerMembers javaCursor = new XAPeerMembers ("example/JavaCursor", typeof (ICursor));

		/// <summary>A new Java example.JavaCursor, which has no managed peer, taken as the binding intends.</summary>
		public static unsafe ICursor NewJavaCursor (string text)
		{
			// A local reference to a new Java string, which the finally block deletes whether or
			// not construction throws.
			var native_text = JNIEnv.NewString (text);
			try {
				// One argument, matching the single String in the constructor signature below.
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (native_text);
				var r = javaCursor.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", typeof (ICursor), args);
				// Takes over the local reference in r; with no managed peer for the class, the
				// object comes back as the binding's ICursor invoker.
				return Java.Lang.Object.GetObject<ICursor> (r.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		public static void Main ()
		{
			var activity = new MainActivity ();
			// Prints the Java class name behind the managed MainActivity and its settings id in
			// hex.
			Console.WriteLine ($"new MainActivity () made a Java {JNIEnv.GetClassNameFromInstance (activity.Handle)}; MainActivity.ActionSettings = 0x{MainActivity.ActionSettings:x}");
			Console.WriteLine ($"Binding.SampleFunction () = {Binding.SampleFunction ()}; Binding.SampleFunction2 () = {Binding.SampleFunction2 ()}");

			var cursor = NewJavaCursor ("abc");
			// One Method and two NewMethod calls, so the tests expect methodWithRT () to return 1
			// and newMethodWithRT () to return 2.
			cursor.Method ();
			cursor.NewMethod ();
			cursor.NewMethod ();
			Console.WriteLine ($".NET calls a Java cursor through {cursor.GetType ().Name}: methodWithRT () = {cursor.MethodWithRT ()}, newMethodWithRT () = {cursor.NewMethodWithRT ()}, " +
				$"methodWithParams (1, \"abc\") = {cursor.MethodWithParams (1, "abc")}, methodWithParams (2, null, 0.5) = {cursor.MethodWithParams (2, null, 0.5f)}, " +
				$"newMethodWithParams (3, \"ab\") = {cursor.NewMethodWithParams (3, "ab")}, newMethodWithParams (4, \"a\", 1.5) = {cursor.NewMethodWithParams (4, "a", 1.5f)}, " +
				$"methodWithCursor (null) = {cursor.MethodWithCursor (null)}, methodWithCursor (another Java cursor) = {cursor.MethodWithCursor (NewJavaCursor ("x"))}");

			var dotNetCursor = new DotNetCursor ();
			// Java drives the .NET cursor through its registered native methods. With
			// DotNetCursor.Value, methodWithParams (1, "7") gives 107, (2, "7", 0.5) gives 212,
			// newMethodWithParams (3, null) gives -299 and (4, "7", 1.5) gives -422, so the total
			// is -401.
			var result = NewJavaCursor ("7").MethodWithCursor (dotNetCursor);
			Console.WriteLine ($"Java calls a .NET cursor: JavaCursor (\"7\").methodWithCursor (DotNetCursor) = {result}, after {string.Join ("; ", dotNetCursor.Calls)}");
		}
	}
}
