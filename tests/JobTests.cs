/*
 * Runs the same jobs as Program and checks what each returns: the Java activity and its managed
 * peer, the native library functions, cursor calls in both directions, nulls crossing into Java,
 * and an exception raised in a .NET callback. The JVM is created once by JNIEnv's static field and
 * shared by every test, while each test makes its own cursors.
 */
using System;
using Android.Runtime;
using Com.Example.Javalib;
using Example;
using Java.Interop;
using TestNativeLib;
using Xunit;

public class JobTests
{
	[Fact]
	public unsafe void CreatesTheJavaActivityAndReadsItsSettingsId ()
	{
		var activity = new MainActivity ();
		Assert.Equal ("com/example/javalib/MainActivity", JNIEnv.GetClassNameFromInstance (activity.Handle));
		Assert.Equal (0x7f080001, MainActivity.ActionSettings);
		// With DoNotTransfer, looking up the handle of an existing peer returns that same managed
		// object.
		Assert.Same (activity, Java.Lang.Object.GetObject<MainActivity> (activity.Handle, JniHandleOwnership.DoNotTransfer));

		var members = new XAPeerMembers ("com/example/javalib/MainActivity", typeof (MainActivity));
		// Builds a second MainActivity from the Java side through its no-argument constructor, so
		// its wrapper is a new managed object.
		var r = members.InstanceMethods.StartCreateInstance ("()V", typeof (MainActivity), null);
		var wrapped = Java.Lang.Object.GetObject<MainActivity> (r.Handle, JniHandleOwnership.TransferLocalRef)!;
		Assert.NotSame (activity, wrapped);
		Assert.Equal ("com/example/javalib/MainActivity", JNIEnv.GetClassNameFromInstance (wrapped.Handle));
	}

	[Fact]
	public void CallsTheNativeLibraries ()
	{
		Assert.Equal (11, Binding.SampleFunction ());
		Assert.Equal (22, Binding.SampleFunction2 ());
	}

	[Fact]
	public void DotNetCallsAJavaCursor ()
	{
		var cursor = Program.NewJavaCursor ("abc");
		// The Java class has no managed peer, so the binding's invoker stands for it.
		Assert.Equal ("Test.Bindings.ICursorInvoker", cursor.GetType ().FullName);
		cursor.Method ();
		cursor.NewMethod ();
		cursor.NewMethod ();
		Assert.Equal (1, cursor.MethodWithRT ());
		Assert.Equal (2, cursor.NewMethodWithRT ());
		Assert.Equal (103, cursor.MethodWithParams (1, "abc"));
		Assert.Equal (208, cursor.MethodWithParams (2, "abc", 0.5f));
		Assert.Equal (-302, cursor.NewMethodWithParams (3, "ab"));
		Assert.Equal (-416, cursor.NewMethodWithParams (4, "a", 1.5f));
		// The Java cursor drives the one it is given with its own text "abc".
		Assert.Equal (-1 + 103 + 208 - 299 - 418 + 1 + 1, cursor.MethodWithCursor (Program.NewJavaCursor ("x")));
	}

	[Fact]
	public void NullStringAndNullCursorArriveInJavaAsNull ()
	{
		var cursor = Program.NewJavaCursor ("abc");
		// JNIEnv.NewString turns null into a zero handle, so Java receives null and the result is
		// 2 * 100 - 1.
		Assert.Equal (199, cursor.MethodWithParams (2, null));
		Assert.Equal (-1, cursor.MethodWithCursor (null));
	}

	[Fact]
	public void JavaCallsADotNetCursor ()
	{
		var dotNetCursor = new DotNetCursor ();
		// Each term is one callback result from DotNetCursor: 107, 212, -299, -422, -1 for the
		// null cursor, then 1 and 1, adding up to -401.
		Assert.Equal (-1 + 107 + 212 - 299 - 422 + 1 + 1, Program.NewJavaCursor ("7").MethodWithCursor (dotNetCursor));
		// The calls are listed in the order Java made them; the counts for methodWithRT and
		// newMethodWithRT come from one method and one newMethod entry.
		Assert.Equal (new [] { "method", "newMethod", "methodWithCursor(null)", "methodWithParams(1, 7)", "methodWithParams(2, 7, 0.5)",
			"newMethodWithParams(3, null)", "newMethodWithParams(4, 7, 1.5)", "methodWithRT", "newMethodWithRT" }, dotNetCursor.Calls);
	}

	[Fact]
	public void ExceptionInADotNetCursorIsThrownInJavaAndSurfacesInDotNet ()
	{
		var dotNetCursor = new DotNetCursor ();
		// int.Parse ("x") fails inside DotNetCursor.Value, the failure reaches Java as a
		// RuntimeException, and ThrowPending rethrows it here with the Java toString text as its
		// message.
		var e = Assert.Throws<Exception> (() => Program.NewJavaCursor ("x").MethodWithCursor (dotNetCursor));
		Assert.StartsWith ("java.lang.RuntimeException: ", e.Message);
		Assert.Contains ("'x'", e.Message);
		// Java made no call after methodWithParams (1, "x"), which threw before it was recorded.
		Assert.Equal ("methodWithCursor(null)", dotNetCursor.Calls [^1]);
	}
}
