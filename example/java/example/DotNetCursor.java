package example;

import test.bindings.Cursor;

/**
 * The Java peer of the C# Example.DotNetCursor, as an Android build would generate it: each method
 * is native, and the host registers the managed entry points when it first makes this class.
 */
public class DotNetCursor implements Cursor {
    public native void method();

    public native int methodWithCursor(Cursor cursor);

    public native int methodWithParams(int number, String text);

    public native int methodWithParams(int number, String text, float fraction);

    public native int methodWithRT();

    public native void newMethod();

    public native int newMethodWithParams(int number, String text);

    public native int newMethodWithParams(int number, String text, float fraction);

    public native int newMethodWithRT();
}
