using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Test.Bindings;
using static System.FormattableString;

namespace Example
{
	/// <summary>
	/// A cursor written in C#, which Java reaches through its Java peer example.DotNetCursor. It reads
	/// each text argument as a number, and records each call in Calls.
	/// </summary>
	[Register ("example/DotNetCursor")]
	public class DotNetCursor : Java.Lang.Object, ICursor
	{
		public List<string> Calls { get; } = new ();

		public void Method () => Calls.Add ("method");

		public void NewMethod () => Calls.Add ("newMethod");

		public int MethodWithRT () => Log ("methodWithRT", Calls.Count (call => call == "method"));

		public int NewMethodWithRT () => Log ("newMethodWithRT", Calls.Count (call => call == "newMethod"));

		public int MethodWithCursor (ICursor? p0) => Log ($"methodWithCursor({(p0 == null ? "null" : "cursor")})", p0?.MethodWithRT () ?? -1);

		public int MethodWithParams (int p0, string? p1) => Log ($"methodWithParams({p0}, {p1 ?? "null"})", Value (p0, p1));

		public int MethodWithParams (int p0, string? p1, float p2) => Log (Invariant ($"methodWithParams({p0}, {p1 ?? "null"}, {p2})"), Value (p0, p1, p2));

		public int NewMethodWithParams (int p0, string? p1) => Log ($"newMethodWithParams({p0}, {p1 ?? "null"})", -Value (p0, p1));

		public int NewMethodWithParams (int p0, string? p1, float p2) => Log (Invariant ($"newMethodWithParams({p0}, {p1 ?? "null"}, {p2})"), -Value (p0, p1, p2));

		/// <summary>The number in hundreds, the text read as a number (-1 for null), the fraction in tenths.</summary>
		static int Value (int number, string? text, float fraction = 0)
			=> number * 100 + (text == null ? -1 : int.Parse (text)) + (int) System.MathF.Round (fraction * 10);

		int Log (string call, int result)
		{
			Calls.Add (call);
			return result;
		}
	}
}
