/*
 * Works on the HtmlTagTree given to its constructor. Parse reads its input from a TextReader, and
 * currentNode is internal so other types in the assembly can read and set it.
 */
using Cofe.Core.Utils;

namespace Galvevik.Controls
{
	public class HtmlParser
	{
		private HtmlTagTree tagTree;
		internal HtmlTagNode currentNode;

		public HtmlParser(HtmlTagTree aTree)
		{
			tagTree = aTree;
		}


		internal void Add(HtmlTag aTag)
		{
		}


		private static void DetectTagNameAndParams(string aText, ref string aWord, ref string aVars, ref string name, ref string value, char equal, char separator)
		{
		}

		private static void DetectTagNameAndParams(string aText, ref string aWord, ref string aVars, ref string name, ref string value)
		{
		}


		private void CloseTag(ref string word)
		{
		}


		public void Parse(System.IO.TextReader reader)
		{
		}


		public static void DebugUnit()
		{
		}

	}
}
