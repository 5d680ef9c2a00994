/*
 * Holds a fixed text value that TypeNode and DecoratedNode append to a node's name when they build
 * its full name.
 */
namespace Compression
{
    internal sealed class AssemblyQualifier
    {
        private string text;

        public string GetText()
        {
            return this.text;
        }

        public AssemblyQualifier(string text)
        {
            this.text = text;
        }
    }
}
