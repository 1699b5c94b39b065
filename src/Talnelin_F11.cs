using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F11 : System.Windows.Forms.Form
	{
		public Talnelin_F11()
		{
		}
		public string MessageText { set { } }
		public int Result { get { return 0; } }
	}
}
