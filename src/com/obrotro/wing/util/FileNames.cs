/*
 * Supplies two shared java.io.FilenameFilter instances for a directory listing: one keeps only
 * names that exist on disk as directories, the other only names that exist as files. Both come
 * from one EntryFilter class, told apart by a flag, so a name that is neither passes neither
 * filter.
 */
using System;
namespace com.obrotro.wing.util{
	
	/// <summary> Filename filters for java.io.File.list.</summary>
	public sealed class FileNames
	{
		private static readonly java.io.FilenameFilter DIR_ONLY = new EntryFilter(true);
		private static readonly java.io.FilenameFilter FILE_ONLY = new EntryFilter(false);
		
		public static java.io.FilenameFilter getDirOnlyFilter()
		{
			return DIR_ONLY;
		}
		
		public static java.io.FilenameFilter getFileOnlyFilter()
		{
			return FILE_ONLY;
		}
		
		private class EntryFilter:java.io.FilenameFilter
		{
			private bool directories;
			
			public EntryFilter(bool directories)
			{
				this.directories = directories;
			}
			
			public virtual bool accept(java.io.File dir, System.String name)
			{
				System.String path = System.IO.Path.Combine(dir.getPath(), name);
				return directories?System.IO.Directory.Exists(path):System.IO.File.Exists(path);
			}
		}
	}
}
