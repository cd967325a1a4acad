/*
 * Exposes two parameterless native functions, each loaded from its own native library, returning
 * int through P/Invoke.
 */
using System.Runtime.InteropServices;

namespace TestNativeLib {
    public class Binding {
        [DllImport ("simple", EntryPoint = "SampleFunction")]
        public static extern int SampleFunction ();

        [DllImport ("simple2", EntryPoint = "SampleFunction2")]
        public static extern int SampleFunction2 ();
    }
}
