using System;
namespace com.obrotro.wing.util{
	
	/// <summary> The host's source of message bundles; the library only hands it on to
	/// LocalizableString.
	/// </summary>
	public interface ResourceBundleFactory
	{
	}
}
