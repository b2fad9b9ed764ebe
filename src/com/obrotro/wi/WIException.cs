using System;
namespace com.obrotro.wi{
	
	/// <summary> An exception that carries a message key and its arguments, so that the host can
	/// show it localized.
	/// </summary>
	public class WIException:java.lang.Exception
	{
		private System.String messageKey;
		private System.Object[] args;
		
		public WIException(System.String messageKey):this(messageKey, new System.Object[]{})
		{
		}
		
		public WIException(System.String messageKey, System.Object[] args):base(messageKey)
		{
			this.messageKey = messageKey;
			this.args = args;
		}
		
		public virtual System.String getMessageKey()
		{
			return messageKey;
		}
		
		public virtual System.Object[] getArgs()
		{
			return args;
		}
	}
}
