using System;
namespace com.obrotro.wi.types{
	
	/// <summary> Where a resource was found: the web application's own resources (PRIVATE) or the
	/// central folder named by the configuration (CENTRAL).
	/// </summary>
	public sealed class ResourceLocation
	{
		public static readonly ResourceLocation PRIVATE = new ResourceLocation("PRIVATE");
		public static readonly ResourceLocation CENTRAL = new ResourceLocation("CENTRAL");
		
		private System.String name;
		
		private ResourceLocation(System.String name)
		{
			this.name = name;
		}
		
		public override System.String ToString()
		{
			return name;
		}
	}
}
