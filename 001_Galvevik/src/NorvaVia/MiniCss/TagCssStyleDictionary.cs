/*
 * Keeps a dictionary from tag name to the CSS styles for that tag and turns it back into
 * stylesheet text. AddCssStyle splits an input selector at group closing tags or at separators,
 * makes each alphanumeric run before them a parent group, and files the style under its tag,
 * creating that tag's entry on first use. Css then walks each tag entry and style, printing the
 * parent chain from printParentTagName, the style name and its properties.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Text.RegularExpressions;
using Galvevik.Controls;

namespace NorvaVia.MiniCss
{
	public class CssStyleType{
		public string tagName;
		public string styleTagName;
		public System.Collections.ArrayList parentTagName;
		public string styleClass;
		public string styleID;
		public PropertyList styles;

		public CssStyleType(){
				parentTagName  = new System.Collections.ArrayList();
				styles = new PropertyList();
		}

		/// <summary>
		/// Gives the parent chain as names, each followed by one space; for recorded names A and B
		/// the result is "A B ", and an empty chain gives "".
		/// </summary>
		public string printParentTagName(){
			string returnType = "";
			CssStyleGroupType appendStyle = new CssStyleGroupType();
			appendStyle.styleTagName = this.styleTagName;
			// Works on a copy of the list and of the nested lists inside it, so the removals and
			// appends below leave this style's own parentTagName as it was.
			appendStyle.parentTagName = this.parentTagName;
			appendStyle = appendStyle.Copy();

			string tempStyleTagName;

			System.Collections.ArrayList savedTag = new System.Collections.ArrayList();

			int count = 0;

			// count is raised to 1 and brought back to 0 within the same pass, so the body of the
			// count loop runs exactly once for each outer pass; innerCount below works the same
			// way.
			for (int i = 0; i < appendStyle.parentTagName.Count; i ++){
				count ++;
				CssStyleGroupType getStyle;
				for (; count > 0; count --){
					if (appendStyle.parentTagName.Count>0){
						// The first group of each pass is always recorded. An empty list never
						// reaches this point, because the outer loop does not run when Count is 0.
						getStyle = (CssStyleGroupType) appendStyle.parentTagName[0];
					}
					else{
						getStyle = new CssStyleGroupType();
					}

						tempStyleTagName = getStyle.styleTagName;
						savedTag.Add(tempStyleTagName);


						int innerCount = 0;

						for (int j = 0; j < getStyle.parentTagName.Count; j ++){
							innerCount ++;
							for (; innerCount > 0; innerCount --){
								CssStyleGroupType getinnerStyle = (CssStyleGroupType) getStyle.parentTagName[0];
									tempStyleTagName = getinnerStyle.styleTagName;
									// A deeper name is only recorded when it is already in
									// savedTag, so it repeats a name that was seen earlier.
									if (savedTag.Contains(tempStyleTagName)){
										savedTag.Add(tempStyleTagName);
									}
							for (int k = 0; k < getinnerStyle.parentTagName.Count; k ++){
								CssStyleGroupType append = (CssStyleGroupType) getinnerStyle.parentTagName[k];
								getinnerStyle.parentTagName.RemoveAt(0);

								tempStyleTagName = append.styleTagName;
									if (savedTag.Contains(tempStyleTagName)){
										savedTag.Add(tempStyleTagName);
									}
									else if ((getinnerStyle.styleTagName == "*")&& (tempStyleTagName == "ROOT")){
										savedTag.Add(tempStyleTagName);
									}

								// Each grandparent is moved under the last parent of the current
								// group, flattening one level of the chain for the passes that
								// follow.
								CssStyleGroupType insertto = getStyle.parentTagName[getStyle.parentTagName.Count - 1] as CssStyleGroupType;
								insertto.parentTagName.Add(append);

							}
							// The list is rotated so the next pass starts from a different group;
							// the current group is then moved to the end.
							appendStyle.parentTagName.RemoveAt(0);
							appendStyle.parentTagName.Add(getinnerStyle);
						}
					}


					appendStyle.parentTagName.Remove(getStyle);
					appendStyle.parentTagName.Add(getStyle);
				}
			}
			for (int i = 0; i < savedTag.Count; i ++){
							returnType += savedTag[i] + " ";
			}
			return returnType;
		}

	}

	public class CssStyleGroupType{
		public string styleTagName;
		public System.Collections.ArrayList parentTagName;

		public CssStyleGroupType(){
			parentTagName  = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Recursively copies the whole tree of parent groups. Names are shared, which is harmless
		/// because strings are immutable.
		/// </summary>
		public CssStyleGroupType Copy(){
			CssStyleGroupType copy = new CssStyleGroupType();
			copy.styleTagName = styleTagName;
			foreach (CssStyleGroupType parent in parentTagName){
				copy.parentTagName.Add(parent.Copy());
			}
			return copy;
		}
	}

	public class TagCssStyleType{
		public string tagName;
		public CssStyleList cssStyles;

		public TagCssStyleType(string aTagName){
			tagName = aTagName;
			cssStyles = new CssStyleList();
		}

		/// <summary>
		/// A style whose tagName differs is not stored in any build; Debug.Fail only raises an
		/// assertion in debug builds.
		/// </summary>
		public void AddCssStyle(CssStyleType aStyle){
			if (aStyle.tagName == tagName){
				cssStyles.Add(aStyle);
			}
			else{
				System.Diagnostics.Debug.Fail("Tagname is wrong " + tagName);
			}
		}
	}

	public partial class TagCssStyleDictionary: ListDictionary{

		public TagCssStyleDictionary(){
		}

		public void PrintItems(){
				foreach (TagCssStyleType tagCssStyleItem in this.Values){
					CssStyleList cssStyleList = tagCssStyleItem.cssStyles;
					System.Diagnostics.Debug.WriteLine("TagName: " + tagCssStyleItem.tagName);
						foreach(CssStyleType styleEntry in cssStyleList){
							System.Diagnostics.Debug.WriteLine("stylename " + styleEntry.styleTagName);
							for (int i=0; i < styleEntry.styles.Count; i++){
								System.Diagnostics.Debug.WriteLine(styleEntry.styles[i]);
							} // end for stryle counter.
						} // end for cssstring.
				}// end for tagCssItem
		}

		public string Css(){

			string returnString = "";
			foreach (TagCssStyleType tagCssStyleItem in this.Values){
				CssStyleList cssStyleList = tagCssStyleItem.cssStyles;
				returnString += "\r\n" + "/* " + tagCssStyleItem.tagName + " */";
				foreach(CssStyleType styleEntry in cssStyleList){
					// For a style "p" with no parents and one property color: red, this writes a
					// tab, a space, "p {", then the line "color: red;" with two tabs, then a
					// closing brace.
					returnString += "\r\n\r\n" + "\t" + styleEntry.printParentTagName() + " " + styleEntry.styleTagName + " {";
					for (int i=0; i < styleEntry.styles.Count; i++){
						returnString += "\r\n" + "\t" + "\t" + styleEntry.styles.Keys[i] + ": " + styleEntry.styles.Values[i] + ";";
					} // end for stryle counter.
					returnString += "\r\n" + "\t" + "}";
				} // end for cssstring.
			}
			return returnString;
		}

		public void AddCssStyle(string input){
			string localInput = input;
			// When the input has no closing tag, LastIndexOf returns -1 and the +1 makes this the
			// whole input.
			CssStyleType cssStyle = this.AddStyle(input.Substring(input.LastIndexOf(NorvaVia.MiniCss.Tags.StyleGroupClosingTag) + 1));
			int index = localInput.IndexOf(NorvaVia.MiniCss.Tags.StyleGroupClosingTag);
			string preString = "";
			string[] styleArray;
			if (index >=0){
				ArrayList extraStyles = new ArrayList();
				do{
					// Each pass takes the text before the next closing tag as parent names and
					// keeps the rest. For example, two closing tags give two passes and two
					// entries in extraStyles.
					preString = localInput.Substring(0,index);
					localInput = localInput.Substring(index + 1);
					int matchCount;
					MatchCollection allPreTag = Regex.Matches(preString, @"[A-Z0-9]+", RegexOptions.IgnoreCase);
					matchCount = allPreTag.Count;
					for (int i=0; i < matchCount; i++){
						CssStyleGroupType preStyle = new CssStyleGroupType();
						preStyle.styleTagName = allPreTag[i].Value;
						cssStyle.parentTagName.Add(preStyle);
					}
					extraStyles.Add(this.AddStyle(localInput));
					index = localInput.IndexOf(NorvaVia.MiniCss.Tags.StyleGroupClosingTag);
				}while (index >=0);
				
				for(int j = 0; j< extraStyles.Count; j++){
					CssStyleType aCssStyle = (CssStyleType) extraStyles[j];
					// A tag that has no entry yet gives an empty list, so nothing is merged.
					CssStyleList styleList = Contains(cssStyle.tagName) ? this[cssStyle.tagName].cssStyles : new CssStyleList();
					for (int i = 0; i < styleList.Count; i++){
						CssStyleType writeableCssStyle = (CssStyleType) styleList[i];
						if (writeableCssStyle.tagName == cssStyle.tagName){
							if (writeableCssStyle.styleClass == cssStyle.styleClass){
								if (writeableCssStyle.styleID == cssStyle.styleID){
									if (writeableCssStyle.styleTagName == cssStyle.styleTagName){
										for (int k =0; k < aCssStyle.parentTagName.Count; k ++){
											writeableCssStyle.parentTagName.Add(aCssStyle.parentTagName[k]);
										}
									}
								}
							}
						}
					}
				}
			}
			else{
				styleArray = input.Split(NorvaVia.MiniCss.Tags.StyleSeparator);

					// The first piece is skipped; every later piece adds its runs as parents and
					// overwrites styleTagName, so the last piece wins.
					for (int j=1; j< styleArray.Length; j++){
						int matchCount;
						MatchCollection allPreTag = Regex.Matches(styleArray[j], @"[A-Z0-9]+", RegexOptions.IgnoreCase);
						matchCount = allPreTag.Count;
						for (int i=0; i < matchCount; i++){
							CssStyleGroupType preStyle = new CssStyleGroupType();
							preStyle.styleTagName = allPreTag[i].Value;
							cssStyle.parentTagName.Add(preStyle);
						}
						cssStyle.styleTagName = styleArray[j];
					}
				// The style added to the dictionary below is the one AddStyle builds from the
				// whole input.
				cssStyle = this.AddStyle(input);
			}

			if (!Contains(cssStyle.tagName)){
				this.Add(cssStyle.tagName, new TagCssStyleType(cssStyle.tagName));
			}

			// The nested loop ends with index below 0, so both paths add the new style to its tag;
			// the nested path has first added the extra styles' parent groups to existing entries
			// with the same tag, class, id and style name.
			if (index <0){
				this[cssStyle.tagName].AddCssStyle(cssStyle);
			}

		}

		public TagCssStyleType this[String input]{
			set{
				// ListDictionary.Add throws ArgumentException if the key is already present, so
				// this setter cannot replace an entry.
				this.Add(input,value);
			}
			get{
				// Gives null for a missing key, which ListAllCssStyle then dereferences.
				return (TagCssStyleType)base[input];
			}
		}

		public TagCssStyleType this[int id]{
			get{
				int count = 0;
				// Counts keys in the order Keys enumerates them; a negative or too large id gives
				// null.
				foreach(string key in this.Keys){
					if (count == id){
						return this[key];
					}
					else{
						count ++;
					}
				}
				return null;
			}
		}

		public CssStyleList ListAllCssStyle(string tagName){
			return this[tagName].cssStyles;
		}
	}
}
