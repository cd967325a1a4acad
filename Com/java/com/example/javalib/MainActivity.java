package com.example.javalib;

/** The Java activity that MainActivity.cs binds. */
public class MainActivity extends android.app.Activity {
    /** The id of the activity's settings action. */
    public static final int ACTION_SETTINGS = 0x7f080001;

    public MainActivity() {
    }

    public static int GetActionSettings() {
        return ACTION_SETTINGS;
    }
}
