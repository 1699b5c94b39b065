using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F10 : System.Windows.Forms.Form
	{
		public Talnelin_F10(Point location)
		{
		}
		public string StatusText { set { } }
		public int ProgbarMaxval { set { } }
		public int ProgbarCurval { get { return 0; } set { } }
		public bool AbortPushed { get { return false; } }
	}
}
