using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F60 : System.Windows.Forms.Form
	{
		public Talnelin_F60(CiPlayList playlist)
		{
		}
		public delegate void F60ClosedEventHandler(object sender);
		public event F60ClosedEventHandler F60Closed;
		public int Loop { set { } }
		public int Volume { get { return 0; } set { } }
	}
}
