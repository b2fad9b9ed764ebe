/*
 * Checks that all 94 public static string properties of Resources return non-empty text, and
 * checks one sample value.
 */
using System.Linq;
using System.Reflection;
using Localization.Properties;
using Xunit;

public class ResourcesTests
{
	[Fact]
	public void EveryPropertyReadsItsString()
	{
		PropertyInfo[] properties = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
			.Where(p => p.PropertyType == typeof(string)).ToArray();

		Assert.Equal(94, properties.Length);
		Assert.All(properties, p => Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name));
		Assert.Equal("Next", Resources.ButtonNext);
	}
}
