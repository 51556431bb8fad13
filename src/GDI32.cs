using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LanveRen
{
	public class GDI32
	{
		/// <summary>Captures the screen into a file of the working folder; gives the file name.</summary>
		public string create()
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			string file = "_screen_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png";
			using (Bitmap bmp = new Bitmap(bounds.Width, bounds.Height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
				}
				bmp.Save(file, ImageFormat.Png);
			}
			return file;
		}
	}
}
