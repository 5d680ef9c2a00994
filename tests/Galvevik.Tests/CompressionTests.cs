/*
 * Tests two pieces. TypeMatchBinder is a reflection Binder that picks members of the nested Sample
 * class by the types of the values given. The CSS style classes must finish printing and must not
 * alter the parent tag lists they walk. Within5s runs each print on the thread pool and fails it
 * after five seconds. Each CSS test prints twice and compares, since a print that changed stored
 * state would give a different second result.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Compression;
using NorvaVia.MiniCss;
using Xunit;

namespace Galvevik.Tests
{
    public class CompressionTests
    {
        /// <summary>
        /// Each field and property has a distinct type, int or string, so a type match alone picks
        /// one member. Describe is overloaded on the same two types.
        /// </summary>
        private class Sample
        {
            public int Number;
            public string Text;

            public int Count { get { return 1; } }
            public string Name { get { return "sample"; } }

            public static T Echo<T>(T value) { return value; }
            public static string Describe(int value) { return "int"; }
            public static string Describe(string value) { return "string"; }
        }

        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void TypeMatchBinder_MatchesFieldsAndPropertiesByTheirDeclaredType()
        {
            TypeMatchBinder binder = new TypeMatchBinder();

            // The value 5 is an int, so the int field Number is chosen, while "five" picks Text.
            Assert.Equal("Number", binder.BindToField(Members, typeof(Sample).GetFields(), 5, CultureInfo.InvariantCulture)?.Name);
            Assert.Equal("Text", binder.BindToField(Members, typeof(Sample).GetFields(), "five", CultureInfo.InvariantCulture)?.Name);
            Assert.Equal("Name", binder.SelectProperty(Members, typeof(Sample).GetProperties(), typeof(string), Type.EmptyTypes, null)?.Name);
            Assert.Equal("Count", binder.SelectProperty(Members, typeof(Sample).GetProperties(), typeof(int), Type.EmptyTypes, null)?.Name);
        }

        [Fact]
        public void TypeMatchBinder_BindsMethodsForInvocation_WithTypeArgumentsOrNullArguments()
        {
            object[] args = { 7 };
            object state;
            // The type argument int closes the generic Echo, so invoking the bound method with 7
            // returns 7.
            MethodBase echo = new TypeMatchBinder(null, new[] { typeof(int) })
                .BindToMethod(Members, typeof(Sample).GetMethods(), ref args, null, null, null, out state);
            Assert.Equal(7, echo.Invoke(null, args));

            // A null argument cannot be an int, so the string overload of Describe is bound.
            args = new object[] { null };
            MethodBase describe = new TypeMatchBinder()
                .BindToMethod(Members, typeof(Sample).GetMethods(), ref args, null, null, null, out state);
            Assert.Equal("string", describe.Invoke(null, args));
        }

        // A print that never ends fails with a TimeoutException instead of hanging the run.
        private static Task<string> Within5s(Func<string> print)
        {
            return Task.Run(print).WaitAsync(TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task StyleSheet_NestedStyleText_KeepsItsParentTagsAndPrintsThemEachTime()
        {
            TagCssStyleDictionary styles = new TagCssStyleDictionary();
            styles.AddCssStyle("div > ul > LI {color: red}");

            // The > combinators are dropped from the printed selector, leaving "div ul" and two
            // spaces before LI.
            string expected = "\r\n/* LI */\r\n\r\n\tdiv ul  LI {\r\n\t\tcolor: red;\r\n\t}";
            Assert.Equal(expected, await Within5s(styles.Css));
            Assert.Equal(expected, await Within5s(styles.Css));
        }

        [Fact]
        public async Task StyleSheet_PrintingParentGroups_LeavesTheStoredGroupsAsTheyWere()
        {
            // Builds the chain P → div → body → html by hand, with each group holding one parent.
            CssStyleGroupType html = new CssStyleGroupType { styleTagName = "html" };
            CssStyleGroupType body = new CssStyleGroupType { styleTagName = "body" };
            body.parentTagName.Add(html);
            CssStyleGroupType div = new CssStyleGroupType { styleTagName = "div" };
            div.parentTagName.Add(body);
            CssStyleType style = new CssStyleType { tagName = "P", styleTagName = "P" };
            style.parentTagName.Add(div);

            string first = await Within5s(style.printParentTagName);
            Assert.Equal(first, await Within5s(style.printParentTagName));
            // After two prints, each list still holds only its original parent.
            Assert.Equal(new object[] { div }, style.parentTagName.ToArray());
            Assert.Equal(new object[] { body }, div.parentTagName.ToArray());
            Assert.Equal(new object[] { html }, body.parentTagName.ToArray());
        }
    }
}
