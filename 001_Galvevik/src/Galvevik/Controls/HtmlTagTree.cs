/*
 * Acts as the root node of a tag tree: it marks itself as root, carries a ROOT_TAG tag with an
 * empty attribute string, and accepts every tag offered through CanAdd.
 */
namespace Galvevik.Controls
{
	public class HtmlTagTree: HtmlTagNode
	{
        public HtmlTagTree() : base(null, null)
		{
            isRoot = true;
            tag = new HtmlTag(HTMLTagInfo.ROOT_TAG, "");
		}

        public override bool CanAdd(HtmlTag aTag)
        {
            return true;
        }


        private static string treeToStr(int level, HtmlTagNode node)
        {
            return "";
        }

        public override string ToString()
        {
            return treeToStr(0, this);
        }
	}
}
