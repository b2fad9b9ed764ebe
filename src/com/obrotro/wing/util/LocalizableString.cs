using System;
namespace com.obrotro.wing.util{
	
	/// <summary> A message key with its arguments, to be localized by the host.</summary>
	public class LocalizableString
	{
		private System.String key;
		private System.Object[] args;
		
		public LocalizableString(ResourceBundleFactory factory, System.String key, params System.Object[] args)
		{
			this.key = key;
			this.args = args ?? new System.Object[]{};
		}
		
		/// <summary> The key followed by its arguments, e.g. "InvalidVersion: fr.lang, 4.0".</summary>
		public override System.String ToString()
		{
			return args.Length == 0?key:key + ": " + System.String.Join(", ", args);
		}
	}
}
