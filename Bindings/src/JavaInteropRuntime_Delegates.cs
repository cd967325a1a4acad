/*
 * Delegate types for calls taking two pointers plus, in some, an int, pointer or float, returning
 * void or int.
 */
using System;

using Android.Runtime;

delegate void _JniMarshal_PP_V (IntPtr p0, IntPtr p1);

delegate int _JniMarshal_PP_I (IntPtr p0, IntPtr p1);

delegate int _JniMarshal_PPL_I (IntPtr p0, IntPtr p1, IntPtr p2);

delegate int _JniMarshal_PPIL_I (IntPtr p0, IntPtr p1, int p2, IntPtr p3);

delegate int _JniMarshal_PPILF_I (IntPtr p0, IntPtr p1, int p2, IntPtr p3, float p4);
