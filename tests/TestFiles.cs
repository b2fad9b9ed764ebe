using System;
using System.IO;
using Xunit;

// GString's singleton, the registry, the culture and ResourceManager.defaultLocale are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestFiles
{
	// A new folder under the temp folder, in lower case: GString skips folders with capitals.
	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "localization-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	public static string Write(string folder, string relativePath, string content)
	{
		string path = Path.Combine(folder, relativePath);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, content);
		return path;
	}
}
