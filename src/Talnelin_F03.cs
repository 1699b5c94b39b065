using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	public class Talnelin_F03 : System.Windows.Forms.Form
	{
		public Talnelin_F03(string orgName, CiTypes ctype, string comment)
		{
		}
		public string OrgFilename { get { return null; } }
		public string Comment { get { return null; } }
		public int Result { get { return 0; } }
	}
}
