#region Using Directives

using System.Windows.Forms;



#endregion

namespace LANLALOR.WCL
{
}
