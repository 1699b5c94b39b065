using System;
using System.Drawing;

namespace Talnelin
{
	public partial class Talnelin_F50
	{
		private void drawBitmap(Bitmap bm)
		{
		}
		private void drawFadeout(Bitmap bm)
		{
		}
		private void drawFadeinFadeout(Bitmap bm)
		{
		}
	}
}
