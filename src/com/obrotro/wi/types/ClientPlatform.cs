using System;
namespace com.obrotro.wi.types{
	
	/// <summary> The platforms a client installer package is built for, one for each kind of
	/// package that ClientManager reads a version from.
	/// </summary>
	public sealed class ClientPlatform
	{
		/// <summary> .msi or .exe installers.</summary>
		public static readonly ClientPlatform WINDOWS = new ClientPlatform("WINDOWS");
		/// <summary> .dmg disk images.</summary>
		public static readonly ClientPlatform MAC = new ClientPlatform("MAC");
		/// <summary> .zip archives.</summary>
		public static readonly ClientPlatform LINUX = new ClientPlatform("LINUX");
		
		private System.String name;
		
		private ClientPlatform(System.String name)
		{
			this.name = name;
		}
		
		public override System.String ToString()
		{
			return name;
		}
	}
}
