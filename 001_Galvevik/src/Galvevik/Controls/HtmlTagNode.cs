namespace Galvevik.Controls
{
	/// <summary>
	/// A node of the tag tree and the tag it holds; aParent is the node above it (null at the
	/// root).
	/// </summary>
	public abstract class HtmlTagNode
	{
		protected HtmlTag tag;
		protected bool isRoot;

		protected HtmlTagNode(HtmlTagNode aParent, HtmlTag aTag)
		{
			tag = aTag;
		}

		public abstract bool CanAdd(HtmlTag aTag);
	}
}
