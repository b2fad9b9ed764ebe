using System;
namespace com.obrotro.wi.types{
	
	public sealed class Types
	{
		/// <summary> The trace level: 0 traces nothing, 1 and above trace the resource managers.</summary>
		public static int TRACE_HIGH = 1;
	}
}
