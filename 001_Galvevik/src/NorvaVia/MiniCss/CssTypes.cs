using System.Collections;
using System.Collections.Generic;

namespace NorvaVia.MiniCss
{
	/// <summary>
	/// The characters that split a style text: StyleSeparator between the tag names of a
	/// selector, StyleGroupClosingTag after the parent tags of a nested group.
	/// </summary>
	public static class Tags{
		public const char StyleSeparator = ' ';
		public const string StyleGroupClosingTag = ">";
	}

	/// <summary>
	/// The properties of one style, name to value, kept in order of their names.
	/// </summary>
	public class PropertyList: SortedList<string, string>{
		public string this[int index]{
			get{
				return Values[index];
			}
		}
	}

	/// <summary>
	/// The CssStyleType entries of one tag.
	/// </summary>
	public class CssStyleList: ArrayList{
	}
}
