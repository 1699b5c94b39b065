using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F05 : System.Windows.Forms.Form
	{
		public Talnelin_F05()
		{
		}
		public string SearchText { get { return null; } set { } }
		public int LastRadioCheck { get { return 0; } set { } }
	}
}
