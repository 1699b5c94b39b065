using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F04 : System.Windows.Forms.Form
	{
		public Talnelin_F04(ref ArrayList alerr)
		{
		}
		public string LabelText { set { } }
		public string ButtonText { set { } }
		public bool ButtonVisible { set { } }
	}
}
