/*
 * Event data holding the TreeNode being removed and a CancelEvent flag that is false until a
 * handler sets it.
 */
using System.Windows.Forms;

namespace Infra.XInfra
{
	public class XSOTreeUsuwanieElementuEventArgs
	{
		TreeNode usunietyWezel;
		bool cancelEvent = false;

		public XSOTreeUsuwanieElementuEventArgs ( TreeNode usunietyWezel )
		{
			this.usunietyWezel = usunietyWezel;
		}
		public TreeNode UsunietyWezel
		{
			get
			{
				return usunietyWezel;
			}
		}

		public bool CancelEvent
		{
			get
			{
				return cancelEvent;
			}
			set
			{
				cancelEvent = value;
			}
		}


	}
}
