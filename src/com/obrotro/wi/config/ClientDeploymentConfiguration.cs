using System;
namespace com.obrotro.wi.config{
	
	using ClientPackageConfig = com.obrotro.wi.config.client.ClientPackageConfig;
	using ClientPlatform = com.obrotro.wi.types.ClientPlatform;
	
	/// <summary> The client packages the host deploys, by platform.</summary>
	public class ClientDeploymentConfiguration
	{
		private java.util.Map clientPackageConfigs;
		
		/// <param name="clientPackageConfigs">ClientPlatform -> ClientPackageConfig, or null when
		/// no clients are deployed.
		/// </param>
		public ClientDeploymentConfiguration(java.util.Map clientPackageConfigs)
		{
			this.clientPackageConfigs = clientPackageConfigs;
		}
		
		public virtual java.util.Map getClientPackageConfigs()
		{
			return clientPackageConfigs;
		}
		
		/// <returns> the platform's configuration, or null.
		/// </returns>
		public virtual ClientPackageConfig getClientPackageConfig(ClientPlatform platform)
		{
			return clientPackageConfigs == null?null:(ClientPackageConfig) clientPackageConfigs.get(platform);
		}
	}
}
