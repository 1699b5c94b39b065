using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F06 : System.Windows.Forms.Form
	{
		public Talnelin_F06(int index, int rightIndex, string dir)
		{
		}
		public string TextBefore { get { return null; } }
		public string TextAfter { get { return null; } }
		public int IndexTop { get { return 0; } }
		public int IndexEnd { get { return 0; } }
	}
}
