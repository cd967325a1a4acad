package example;

import test.bindings.Cursor;

/**
 * A cursor that Java code hands over. Each result is computed from the arguments; methodWithRT and
 * newMethodWithRT count the calls of method and newMethod; methodWithCursor drives the cursor it is
 * given, passing on this cursor's text.
 */
public class JavaCursor implements Cursor {
    private final String text;
    private int methods;
    private int newMethods;

    public JavaCursor(String text) {
        this.text = text;
    }

    public void method() {
        methods++;
    }

    public void newMethod() {
        newMethods++;
    }

    public int methodWithRT() {
        return methods;
    }

    public int newMethodWithRT() {
        return newMethods;
    }

    public int methodWithParams(int number, String text) {
        return number * 100 + (text == null ? -1 : text.length());
    }

    public int methodWithParams(int number, String text, float fraction) {
        return methodWithParams(number, text) + Math.round(fraction * 10);
    }

    public int newMethodWithParams(int number, String text) {
        return -methodWithParams(number, text);
    }

    public int newMethodWithParams(int number, String text, float fraction) {
        return -methodWithParams(number, text, fraction);
    }

    public int methodWithCursor(Cursor cursor) {
        if (cursor == null)
            return -1;
        cursor.method();
        cursor.newMethod();
        return cursor.methodWithCursor(null) + cursor.methodWithParams(1, text)
                + cursor.methodWithParams(2, text, 0.5f) + cursor.newMethodWithParams(3, null)
                + cursor.newMethodWithParams(4, text, 1.5f) + cursor.methodWithRT() + cursor.newMethodWithRT();
    }
}
