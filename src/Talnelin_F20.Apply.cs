using System;
using System.Windows.Forms;

namespace Talnelin
{
	public partial class Talnelin_F20
	{
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
		}
	}
}
