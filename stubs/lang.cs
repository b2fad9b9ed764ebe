// Stands in for the J# class library (vjslib), package java.lang: only the members the library calls.
namespace java.lang
{
	public interface Comparable
	{
		int compareTo(object o);
	}

	public class Exception : global::System.Exception
	{
		public Exception()
		{
		}

		public Exception(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// This stub derives it directly from Exception, unlike Java, where it extends
	/// RuntimeException.
	/// </summary>
	public class IllegalArgumentException : Exception
	{
		public IllegalArgumentException(string message) : base(message)
		{
		}
	}

	public class IllegalStateException : Exception
	{
		public IllegalStateException(string message) : base(message)
		{
		}
	}

	public sealed class System
	{
		private static readonly global::System.DateTime EPOCH = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);

		public static long currentTimeMillis()
		{
			return (long)(global::System.DateTime.UtcNow - EPOCH).TotalMilliseconds;
		}
	}
}
