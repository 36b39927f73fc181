using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace LMLangLib
{
	/// <summary>
	/// The License Manager's text list: one text per StringID value, read from this library's
	/// resources for the current UI language (English when that language has none).
	/// </summary>
	public static class SystemControl
	{
		private static readonly object sync = new object();
		private static Dictionary<int, string> texts;

		/// <summary>
		/// Loads (or reloads) the texts of the current UI language, keyed by StringID value.
		/// </summary>
		public static void LoadTextList()
		{
			Dictionary<int, string> list = new Dictionary<int, string>();
			ResourceManager manager = new ResourceManager(typeof(SystemControl));
			ResourceSet set = manager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
			foreach (DictionaryEntry entry in set)
			{
				int id;
				if (int.TryParse((string)entry.Key, NumberStyles.None, CultureInfo.InvariantCulture, out id))
					list[id] = (string)entry.Value;
			}
			lock (sync)
				texts = list;
		}

		/// <summary>
		/// The text of one StringID; the list is loaded on first use. A value with no text gives
		/// an empty string.
		/// </summary>
		public static string GetText(StringID id)
		{
			if (texts == null)
				LoadTextList();
			string text;
			lock (sync)
				return texts.TryGetValue((int)id, out text) ? text : string.Empty;
		}
	}
}
