using System;
namespace com.obrotro.wi.util.path{
	
	/// <summary> A path held as its components, so that it can be written with any separator.
	/// A leading separator is kept as an empty first component, so an absolute path stays
	/// absolute; other empty components are dropped.
	/// </summary>
	public class TokenizedPath
	{
		private System.Collections.Generic.List<System.String> tokens = new System.Collections.Generic.List<System.String>();
		
		/// <summary> Splits the path on '/'.</summary>
		public TokenizedPath(System.String path):this(path, '/')
		{
		}
		
		public TokenizedPath(System.String path, char separator)
		{
			System.String[] parts = path.Split(separator);
			for (int i = 0; i < parts.Length; i++)
			{
				if (parts[i].Length > 0 || (i == 0 && path.Length > 0))
				{
					tokens.Add(parts[i]);
				}
			}
		}
		
		/// <summary> The empty root path.</summary>
		public TokenizedPath(char separator)
		{
		}
		
		public TokenizedPath(TokenizedPath parent, System.String child):this(parent, new TokenizedPath(child))
		{
		}
		
		public TokenizedPath(TokenizedPath parent, TokenizedPath child)
		{
			tokens.AddRange(parent.tokens);
			tokens.AddRange(child.tokens);
		}
		
		public virtual System.String toString(char separator)
		{
			return System.String.Join(separator.ToString(), tokens);
		}
		
		public override System.String ToString()
		{
			return toString('/');
		}
	}
}
