namespace Galvevik.Controls
{
	/// <summary>
	/// A node of the tag tree: the tag it holds and the node above it (null at the root).
	/// </summary>
	public abstract class HtmlTagNode
	{
		protected HtmlTagNode parent;
		protected HtmlTag tag;
		protected bool isRoot;

		protected HtmlTagNode(HtmlTagNode aParent, HtmlTag aTag)
		{
			parent = aParent;
			tag = aTag;
		}

		public abstract bool CanAdd(HtmlTag aTag);
	}
}
