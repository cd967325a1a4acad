/*
 * Wraps a Java test/bindings/Cursor object so managed code can use it as ICursor, and routes calls
 * from Java into managed ICursor implementations. Outbound, the public methods that take arguments
 * pack them into a stack-allocated JniArgumentValue array in JNI signature order. Every outbound
 * call then goes through the one static JniPeerMembers, keyed by a "name.signature" string.
 * Inbound, each n_ method maps the raw JNI handles to managed values and calls the matching
 * interface method on the object behind native__this. Each _mm_wrapper method is the
 * UnmanagedCallersOnly entry point that calls WaitForBridgeProcessing first, wraps the n_ call and
 * hands any exception to AndroidEnvironmentInternal.UnhandledException.
 */
using System;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Test.Bindings
{
  /// <summary>
  /// DoNotGenerateAcw=true means no Java callable wrapper class is generated for this type; it only
  /// wraps objects that already exist in Java.
  /// </summary>
  [global::Android.Runtime.RegisterAttribute ("test/bindings/Cursor", DoNotGenerateAcw=true)]
  internal class ICursorInvoker : global::Java.Lang.Object, global::Test.Bindings.ICursor {

    /// <summary>
    /// Shared by all instances: every outbound call below looks up its Java method through this
    /// object by a "name.signature" key.
    /// </summary>
    static readonly JniPeerMembers _members_test_bindings_Cursor = new XAPeerMembers ("test/bindings/Cursor", typeof (ICursorInvoker));

    static IntPtr java_class_ref {
      get { return _members_test_bindings_Cursor.JniPeerType.PeerReference.Handle; }
    }

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members_test_bindings_Cursor; }
    }

    /// <summary>
    /// ThresholdClass and ThresholdType report the Cursor class handle and this invoker's managed
    /// type, both taken from the shared members object.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return _members_test_bindings_Cursor.JniPeerType.PeerReference.Handle; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members_test_bindings_Cursor.ManagedPeerType; }
    }

    /// <summary>
    /// Wraps an existing Java reference; transfer tells the base class whether to take over the
    /// handle or leave it with the caller.
    /// </summary>
    public ICursorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    /// <summary>
    /// Called from Java: GetObject maps native__this to its managed ICursor with DoNotTransfer, so
    /// the JNI caller keeps the handle. The ! assumes a non-null result; a failed lookup ends in a
    /// NullReferenceException that the wrapper catches.
    /// </summary>
    static void n_Method (IntPtr jnienv, IntPtr native__this)
    {
      global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Method ();
    }

    public unsafe void Method ()
    {
      // No arguments, so null goes in place of an argument array; the abstract invoke runs the
      // Java object's own implementation of method()V.
      _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractVoidMethod ("method.()V", this, null);
    }

    static int n_MethodWithCursor_Ltest_bindings_Cursor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      // No ! here because p0 is nullable: a Java null reaches the managed method as a null
      // ICursor.
      global::Test.Bindings.ICursor? p0 = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (native_p0, JniHandleOwnership.DoNotTransfer);
      return __this.MethodWithCursor (p0);
    }

    public unsafe int MethodWithCursor (global::Test.Bindings.ICursor? p0)
    {
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        // A null p0 becomes IntPtr.Zero, which Java sees as null. Any non-null p0 must derive from
        // Java.Lang.Object, or the cast throws InvalidCastException before Java is called.
        __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("methodWithCursor.(Ltest/bindings/Cursor;)I", this, __args);
      } finally {
        // Keeps p0 reachable until the Java call returns, so the handle read above is not released
        // by collection while Java is using it.
        GC.KeepAlive (p0);
      }
    }

    static int n_MethodWithParams_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      // Copies the Java string into a managed string without taking the reference, which native
      // code still owns; a null reference gives null.
      string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      return __this.MethodWithParams (p0, p1);
    }

    public unsafe int MethodWithParams (int p0, string? p1)
    {
      // NewString creates a local reference, and a null p1 gives a zero handle. It is made before
      // try, and the finally deletes it even when the Java call throws, so repeated calls do not
      // pile up local references.
      var native_p1 = JNIEnv.NewString (p1);
      try {
        // Two slots in signature order: slot 0 holds the int and slot 1 the String reference.
        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
        __args [0] = new JniArgumentValue (p0);
        __args [1] = new JniArgumentValue (native_p1);
        return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("methodWithParams.(ILjava/lang/String;)I", this, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
      }
    }

    static int n_MethodWithParams_ILjava_lang_String_F (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, float p2)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      return __this.MethodWithParams (p0, p1, p2);
    }

    public unsafe int MethodWithParams (int p0, string? p1, float p2)
    {
      var native_p1 = JNIEnv.NewString (p1);
      try {
        // Three slots in (ILjava/lang/String;F) order; the float goes in as a JNI float as it is,
        // with no conversion.
        JniArgumentValue* __args = stackalloc JniArgumentValue [3];
        __args [0] = new JniArgumentValue (p0);
        __args [1] = new JniArgumentValue (native_p1);
        __args [2] = new JniArgumentValue (p2);
        return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("methodWithParams.(ILjava/lang/String;F)I", this, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
      }
    }

    /// <summary>
    /// The int returned by the managed implementation is handed straight back to Java as the result
    /// of methodWithRT()I.
    /// </summary>
    static int n_MethodWithRT (IntPtr jnienv, IntPtr native__this)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.MethodWithRT ();
    }

    public unsafe int MethodWithRT ()
    {
      return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("methodWithRT.()I", this, null);
    }

    static void n_NewMethod (IntPtr jnienv, IntPtr native__this)
    {
      // Same lookup as n_Method, dispatching to NewMethod on the managed object behind
      // native__this.
      global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.NewMethod ();
    }

    public unsafe void NewMethod ()
    {
      _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractVoidMethod ("newMethod.()V", this, null);
    }

    static int n_NewMethodWithParams_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      return __this.NewMethodWithParams (p0, p1);
    }

    public unsafe int NewMethodWithParams (int p0, string? p1)
    {
      // Same local reference pattern as MethodWithParams: created before try, deleted in finally
      // after newMethodWithParams returns or throws.
      var native_p1 = JNIEnv.NewString (p1);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
        __args [0] = new JniArgumentValue (p0);
        __args [1] = new JniArgumentValue (native_p1);
        return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("newMethodWithParams.(ILjava/lang/String;)I", this, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
      }
    }

    static int n_NewMethodWithParams_ILjava_lang_String_F (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, float p2)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      return __this.NewMethodWithParams (p0, p1, p2);
    }

    public unsafe int NewMethodWithParams (int p0, string? p1, float p2)
    {
      // Three-argument form of the same pattern; the only change is the float in slot 2 and the F
      // in the signature key.
      var native_p1 = JNIEnv.NewString (p1);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [3];
        __args [0] = new JniArgumentValue (p0);
        __args [1] = new JniArgumentValue (native_p1);
        __args [2] = new JniArgumentValue (p2);
        return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("newMethodWithParams.(ILjava/lang/String;F)I", this, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
      }
    }

    static int n_NewMethodWithRT (IntPtr jnienv, IntPtr native__this)
    {
      global::Test.Bindings.ICursor __this = global::Java.Lang.Object.GetObject<global::Test.Bindings.ICursor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.NewMethodWithRT ();
    }

    public unsafe int NewMethodWithRT ()
    {
      // Result is the int from newMethodWithRT()I; any Java exception surfaces from the invoke
      // call rather than here.
      return _members_test_bindings_Cursor.InstanceMethods.InvokeAbstractInt32Method ("newMethodWithRT.()I", this, null);
    }

    /// <summary>
    /// Native entry point: UnmanagedCallersOnly methods may only be called from native code and
    /// must not let exceptions escape, hence the catch-all below.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe void n_Method_mm_wrapper (IntPtr jnienv, IntPtr native__this)
    {
      // Runs before any managed peer is looked up, so n_Method never touches managed objects until
      // bridge processing has finished.
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        n_Method (jnienv, native__this);
      } catch (global::System.Exception __e) {
        // The exception is reported rather than rethrown; for this void method nothing is returned
        // to Java.
        AndroidEnvironmentInternal.UnhandledException (__e);
      }
    }

    /// <summary>
    /// Same wrapper shape, but an int result must still be returned when the call fails.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_MethodWithCursor_Ltest_bindings_Cursor__mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_MethodWithCursor_Ltest_bindings_Cursor_ (jnienv, native__this, native_p0);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        // After the exception is reported, Java receives default, which is 0 for int, so a 0
        // result does not by itself show success.
        return default;
      }
    }

    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_MethodWithParams_ILjava_lang_String__mm_wrapper (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_MethodWithParams_ILjava_lang_String_ (jnienv, native__this, p0, native_p1);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

    /// <summary>
    /// The float p2 passes through unchanged from Java to the n_ method.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_MethodWithParams_ILjava_lang_String_F_mm_wrapper (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, float p2)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_MethodWithParams_ILjava_lang_String_F (jnienv, native__this, p0, native_p1, p2);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_MethodWithRT_mm_wrapper (IntPtr jnienv, IntPtr native__this)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_MethodWithRT (jnienv, native__this);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

    /// <summary>
    /// Void wrapper for newMethod: it waits, calls, and only reports on failure, like
    /// n_Method_mm_wrapper.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe void n_NewMethod_mm_wrapper (IntPtr jnienv, IntPtr native__this)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        n_NewMethod (jnienv, native__this);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
      }
    }

    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_NewMethodWithParams_ILjava_lang_String__mm_wrapper (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_NewMethodWithParams_ILjava_lang_String_ (jnienv, native__this, p0, native_p1);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

    /// <summary>
    /// On failure the three-argument newMethodWithParams also returns 0 to Java.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_NewMethodWithParams_ILjava_lang_String_F_mm_wrapper (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, float p2)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_NewMethodWithParams_ILjava_lang_String_F (jnienv, native__this, p0, native_p1, p2);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

    /// <summary>
    /// Last entry point, for newMethodWithRT()I; like the others, it waits for bridge processing
    /// and returns 0 if the managed call throws.
    /// </summary>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnlyAttribute]
    static unsafe int n_NewMethodWithRT_mm_wrapper (IntPtr jnienv, IntPtr native__this)
    {
      AndroidRuntimeInternal.WaitForBridgeProcessing ();
      try {
        return n_NewMethodWithRT (jnienv, native__this);
      } catch (global::System.Exception __e) {
        AndroidEnvironmentInternal.UnhandledException (__e);
        return default;
      }
    }

  }
}
