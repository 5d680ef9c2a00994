namespace NorvaVia.MiniCss
{
	public partial class TagCssStyleDictionary{

		/// <summary>
		/// Reads one rule "selector { name: value; ... }". The last word of the selector is the
		/// style name; its tag is the part before any '.' (class) or '#' (id).
		/// </summary>
		public CssStyleType AddStyle(string input){
			CssStyleType cssStyle = new CssStyleType();
			int open = input.IndexOf('{');
			string[] selector = (open >= 0 ? input.Substring(0, open) : input).Trim().Split(Tags.StyleSeparator);
			cssStyle.styleTagName = selector[selector.Length - 1];
			string[] nameParts = cssStyle.styleTagName.Split('#');
			if (nameParts.Length > 1){
				cssStyle.styleID = nameParts[1];
			}
			nameParts = nameParts[0].Split('.');
			cssStyle.tagName = nameParts[0];
			if (nameParts.Length > 1){
				cssStyle.styleClass = nameParts[1];
			}
			if (open >= 0){
				foreach (string style in input.Substring(open + 1).TrimEnd('}', ' ').Split(';')){
					int colon = style.IndexOf(':');
					if (colon > 0){
						cssStyle.styles[style.Substring(0, colon).Trim()] = style.Substring(colon + 1).Trim();
					}
				}
			}
			return cssStyle;
		}
	}
}
