namespace Galvevik.Controls
{
	/// <summary>
	/// A node of the tag tree and the tag it holds; the node above it (null at the root) is passed
	/// in but not kept, as nothing reads it.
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
