// Stand-in for Boo.Lang's runtime (not served by NuGet here): the one member the scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>A new array of that element type: the first array's items, then the second's.</summary>
		public static Array AddArrays(Type elementType, Array lhs, Array rhs)
		{
			var result = Array.CreateInstance(elementType, lhs.Length + rhs.Length);
			lhs.CopyTo(result, 0);
			rhs.CopyTo(result, lhs.Length);
			return result;
		}
	}
}
