using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F07 : System.Windows.Forms.Form
	{
		public Talnelin_F07()
		{
		}
		public ID3TagStruct ID3Tag { get { return new ID3TagStruct(); } set { } }
	}
}
