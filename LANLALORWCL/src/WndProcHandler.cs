/*
 * Delegate type for handlers that receive a window message and its sender.
 */
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	public delegate void WndProcHandler(object sender, Message m);
}
