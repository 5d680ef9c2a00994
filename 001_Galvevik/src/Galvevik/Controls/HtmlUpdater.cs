/*
 * Holds the TextBlock passed to its constructor as its host; Update takes an HtmlTagTree, and
 * GetModel maps a single HtmlTag to a WPF Inline.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Galvevik.Controls
{
	public class HtmlUpdater
	{
        private TextBlock host;


		private void updateModel(HtmlTag aTag)
		{
		}

		private Inline GetModel(HtmlTag aTag)
		{
            return null;
		}

		private CurrentStateType UpdateState = new CurrentStateType();
        public HtmlUpdater(TextBlock aBlock)
		{
            host = aBlock;
		}

		public void Update(HtmlTagTree tagTree)
		{
		}

    }
}
