using System;
namespace com.obrotro.wi.config.client{
	
	using VersionNumber = com.obrotro.wi.util.VersionNumber;
	
	/// <summary> One platform's client package: its file name, the directory it sits in, whether
	/// it is a MUI package (one for all locales), and an optional URL and version that override
	/// the ones found on disk.
	/// </summary>
	public class ClientPackageConfig
	{
		private System.String filename;
		private System.String directory;
		private bool mui;
		private System.String url;
		private VersionNumber version;
		
		public ClientPackageConfig(System.String filename, System.String directory, bool mui, System.String url, VersionNumber version)
		{
			this.filename = filename;
			this.directory = directory;
			this.mui = mui;
			this.url = url;
			this.version = version;
		}
		
		public virtual System.String getFilename()
		{
			return filename;
		}
		
		public virtual System.String getDirectory()
		{
			return directory;
		}
		
		public virtual bool isMui()
		{
			return mui;
		}
		
		public virtual System.String getUrl()
		{
			return url;
		}
		
		public virtual VersionNumber getVersion()
		{
			return version;
		}
	}
}
