package test.bindings;

/** The Java interface that ICursor binds. */
public interface Cursor {
    void method();

    int methodWithCursor(Cursor cursor);

    int methodWithParams(int number, String text);

    int methodWithParams(int number, String text, float fraction);

    int methodWithRT();

    void newMethod();

    int newMethodWithParams(int number, String text);

    int newMethodWithParams(int number, String text, float fraction);

    int newMethodWithRT();
}
