using System;
namespace com.obrotro.wing{
	
	using ResourceBundleFactory = com.obrotro.wing.util.ResourceBundleFactory;
	
	/// <summary> The hosting web application's side of the library: configuration values,
	/// resource streams and listings, and the diagnostic logger. The host hands an
	/// implementation in; resource paths are always rooted with '/'.
	/// </summary>
	public interface StaticEnvironmentAdaptor
	{
		/// <returns> the configured value, or null when the key is not set.
		/// </returns>
		System.String getConfigurationValue(System.String key);
		
		/// <exception cref="java.io.IOException">if no such resource exists.
		/// </exception>
		java.io.InputStream getResourceStream(System.String root, System.String relativePath);
		
		/// <returns> the children of the path as full paths that start with relativePath,
		/// directories ending in '/', or null when no such path exists.
		/// </returns>
		System.String[] listResourcePath(System.String root, System.String relativePath);
		
		DiagnosticLogger getDiagnosticLogger();
		
		ResourceBundleFactory getResourceBundleFactory(System.String name);
	}
}
