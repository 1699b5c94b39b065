using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F02 : System.Windows.Forms.Form
	{
		public Talnelin_F02()
		{
		}
		
	}
}
