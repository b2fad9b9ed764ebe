// Stands in for the J# class library (vjslib), package java.util: only the members the library calls.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace java.util
{
	/// <summary>
	/// Gives Java's Locale and a few java.util collections over .NET lists and dictionaries.
	/// </summary>
	public sealed class Locale
	{
		public static readonly Locale ENGLISH = new Locale("en", "");

		private readonly string language;
		private readonly string country;
		private readonly string variant;

		public Locale(string language, string country) : this(language, country, "")
		{
		}

		// Like Java, the language is kept in lower case and the country in upper case.
		public Locale(string language, string country, string variant)
		{
			// A null language or country becomes empty here, unlike Java, which throws
			// NullPointerException.
			this.language = (language ?? "").ToLowerInvariant();
			this.country = (country ?? "").ToUpperInvariant();
			this.variant = variant ?? "";
		}

		public static Locale getDefault()
		{
			// "en-US" gives en_US; the invariant culture gives an empty locale.
			string[] parts = CultureInfo.CurrentCulture.Name.Split('-');
			return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
		}

		public string getLanguage()
		{
			return language;
		}

		public string getCountry()
		{
			return country;
		}

		public string getVariant()
		{
			return variant;
		}

		public override bool Equals(object o)
		{
			Locale other = o as Locale;
			return other != null && language == other.language && country == other.country && variant == other.variant;
		}

		public override int GetHashCode()
		{
			return (language + "_" + country + "_" + variant).GetHashCode();
		}

		// Java's form: "en", "en_US", "en_US_WIN", "en__WIN".
		public override string ToString()
		{
			if (variant.Length > 0)
				return language + "_" + country + "_" + variant;
			return country.Length > 0 ? language + "_" + country : language;
		}
	}

	public interface Iterator
	{
		bool hasNext();
		object next();
	}

	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public interface Collection
	{
		Iterator iterator();
	}

	public interface Set : Collection
	{
		bool add(object o);
		bool contains(object o);
	}

	public interface Map
	{
		object get(object key);
		object put(object key, object value);
		bool containsKey(object key);
		Collection values();
		Set entrySet();

		interface Entry
		{
			object getKey();
			object getValue();
		}
	}

	internal sealed class ListIterator : Iterator
	{
		private readonly IList<object> items;
		private int index;

		internal ListIterator(IList<object> items)
		{
			this.items = items;
		}

		public bool hasNext()
		{
			return index < items.Count;
		}

		public object next()
		{
			// Reading past the end throws InvalidOperationException in this stub, unlike Java,
			// which throws NoSuchElementException.
			if (index >= items.Count)
				throw new global::System.InvalidOperationException("No more elements");
			return items[index++];
		}
	}

	public class ArrayList : Collection
	{
		internal List<object> items = new List<object>();

		public ArrayList(Collection c)
		{
			for (Iterator i = c.iterator(); i.hasNext();)
				items.Add(i.next());
		}

		internal ArrayList(IEnumerable<object> values)
		{
			items.AddRange(values);
		}

		public Iterator iterator()
		{
			return new ListIterator(items);
		}

		// Returns an array of the element type of a, as Java does.
		public object[] toArray(object[] a)
		{
			// A new array is always made, unlike Java, which fills a when it is long enough.
			object[] result = (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), items.Count);
			items.CopyTo(result);
			return result;
		}
	}

	public class Collections
	{
		// A stable sort by Comparable.compareTo, as Java's.
		public static void sort(ArrayList list)
		{
			list.items = list.items.OrderBy(o => o, Comparer<object>.Create((a, b) => ((java.lang.Comparable)a).compareTo(b))).ToList();
		}
	}

	public class HashSet : Set
	{
		private readonly List<object> items = new List<object>();

		public bool add(object o)
		{
			if (items.Contains(o))
				return false;
			items.Add(o);
			return true;
		}

		public bool contains(object o)
		{
			return items.Contains(o);
		}

		public Iterator iterator()
		{
			return new ListIterator(items);
		}
	}

	public class HashMap : Map
	{
		private readonly Dictionary<object, object> entries = new Dictionary<object, object>();

		private sealed class MapEntry : Map.Entry
		{
			private readonly KeyValuePair<object, object> pair;

			internal MapEntry(KeyValuePair<object, object> pair)
			{
				this.pair = pair;
			}

			public object getKey()
			{
				return pair.Key;
			}

			public object getValue()
			{
				return pair.Value;
			}
		}

		public object get(object key)
		{
			object value;
			// A null key throws ArgumentNullException from Dictionary, unlike Java's HashMap,
			// which accepts null keys.
			return entries.TryGetValue(key, out value) ? value : null;
		}

		// Returns the value the key held before, or null.
		public object put(object key, object value)
		{
			object old = get(key);
			entries[key] = value;
			return old;
		}

		public bool containsKey(object key)
		{
			return entries.ContainsKey(key);
		}

		public Collection values()
		{
			return new ArrayList(entries.Values);
		}

		public Set entrySet()
		{
			HashSet set = new HashSet();
			foreach (KeyValuePair<object, object> pair in entries)
				set.add(new MapEntry(pair));
			return set;
		}
	}
}
