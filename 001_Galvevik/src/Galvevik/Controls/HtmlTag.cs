/*
 * Represents one HTML tag as a name plus a string-to-string attribute dictionary, read through the
 * indexer and Contains. A tag is built in one of two ways. From a name and a raw attribute string,
 * one ParamParser shared by all instances fills the dictionary. From plain text, it becomes a tag
 * named "text" that holds the text under the key "text".
 */
using System.Collections.Generic;
using Cofe.Core.Utils;

namespace Galvevik.Controls
{
    public class HtmlTag
    {
        private static IParamParser parser;
        private string tagName;

        public string Name
        {
            get { return tagName; }
        }

        public string this[string key]
        {
            // The Dictionary indexer throws KeyNotFoundException for an absent key, so call
            // Contains first.
            get { return attribs[key]; }
        }

        public bool Contains(string key)
        {
            return attribs.ContainsKey(key);
        }

        public override string ToString()
        {
            return base.ToString() + ", " + Name;
        }


        protected void init(string aName, Dictionary<string, string> aVariables)
        {
            tagName = aName;
            attribs = aVariables;
        }

        private Dictionary<string, string> attribs = new Dictionary<string, string>();

        public HtmlTag(string aName, string aVarString)
        {
            init(aName, parser.StringToDictionary(aVarString));
        }

        public HtmlTag(string aText)
        {
            var variables = new Dictionary<string, string>();
            init("text", variables);
            variables.Add("text", aText);
        }


        static HtmlTag()
        {
            parser = new ParamParser(new HtmlAttributeStringSerializer());
        }

        private bool isTag(HTMLTagInfo nameChk)
        {
            return true;
        }
    }
}
