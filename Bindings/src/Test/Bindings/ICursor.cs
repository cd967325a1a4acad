/*
 * Managed view of the Java type test/bindings/Cursor, whose members each carry a Register
 * attribute. The attribute pairs a Java method name and JNI signature with a handler lookup string
 * naming ICursorInvoker. ICursorInvoker implements this interface both ways: it calls through to
 * the Java object and receives calls coming from Java.
 */
using System;
using Android.Runtime;

namespace Test.Bindings
{
	/// <summary>
	/// The third argument names ICursorInvoker as the managed class that stands in for Java
	/// instances of this type.
	/// </summary>
	[global::Android.Runtime.Register ("test/bindings/Cursor", "", "Test.Bindings.ICursorInvoker")]
	public interface ICursor : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("method", "()V", "GetMethodHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		void Method ();

		[global::Android.Runtime.Register ("methodWithCursor", "(Ltest/bindings/Cursor;)I", "GetMethodWithCursor_Ltest_bindings_Cursor_Handler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int MethodWithCursor (global::Test.Bindings.ICursor? p0);

		[global::Android.Runtime.Register ("methodWithParams", "(ILjava/lang/String;)I", "GetMethodWithParams_ILjava_lang_String_Handler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int MethodWithParams (int p0, string? p1);

		/// <summary>
		/// Both overloads share the Java name methodWithParams, so only the JNI signature, with or
		/// without the trailing F for float, and the handler name tell them apart.
		/// </summary>
		[global::Android.Runtime.Register ("methodWithParams", "(ILjava/lang/String;F)I", "GetMethodWithParams_ILjava_lang_String_FHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int MethodWithParams (int p0, string? p1, float p2);

		[global::Android.Runtime.Register ("methodWithRT", "()I", "GetMethodWithRTHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int MethodWithRT ();

		[global::Android.Runtime.Register ("newMethod", "()V", "GetNewMethodHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		void NewMethod ();

		/// <summary>
		/// The same one-name, two-signature overload pattern as methodWithParams, with separate
		/// handler names for the (I, String) and (I, String, F) forms.
		/// </summary>
		[global::Android.Runtime.Register ("newMethodWithParams", "(ILjava/lang/String;)I", "GetNewMethodWithParams_ILjava_lang_String_Handler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int NewMethodWithParams (int p0, string? p1);

		[global::Android.Runtime.Register ("newMethodWithParams", "(ILjava/lang/String;F)I", "GetNewMethodWithParams_ILjava_lang_String_FHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int NewMethodWithParams (int p0, string? p1, float p2);

		[global::Android.Runtime.Register ("newMethodWithRT", "()I", "GetNewMethodWithRTHandler:Test.Bindings.ICursorInvoker, Xamarin.Android.FixJavaAbstractMethod-Binding")]
		int NewMethodWithRT ();
	}
}
