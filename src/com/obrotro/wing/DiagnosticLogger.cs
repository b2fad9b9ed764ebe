using System;
namespace com.obrotro.wing{
	
	using LocalizableString = com.obrotro.wing.util.LocalizableString;
	
	/// <summary> Receives the library's diagnostic messages; the host supplies it through
	/// StaticEnvironmentAdaptor.getDiagnosticLogger().
	/// </summary>
	public interface DiagnosticLogger
	{
		void  log(MessageType type, LocalizableString message);
	}
}
