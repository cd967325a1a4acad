// Stand-in for Android's android.app.Activity: the plain base class that MainActivity extends.
package android.app;

public class Activity {
}
