// Stand-in for the baloon library's NotifyIconEx: a tray icon with balloon tips, on WinForms'
// own NotifyIcon.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace baloon
{
	public class NotifyIconEx
	{
		public enum NotifyInfoFlags { Info, Warning, Error }

		private readonly NotifyIcon icon = new NotifyIcon();

		public string Text { get { return icon.Text; } set { icon.Text = value; } }
		public Icon Icon { get { return icon.Icon; } set { icon.Icon = value; } }
		public bool Visible { get { return icon.Visible; } set { icon.Visible = value; } }
		public ContextMenu ContextMenu { get { return icon.ContextMenu; } set { icon.ContextMenu = value; } }
		public event EventHandler Click { add { icon.Click += value; } remove { icon.Click -= value; } }

		/// <summary>The last balloon shown, for whoever watches the tray.</summary>
		public string LastBalloon;

		public void ShowBalloon(string title, string text, NotifyInfoFlags type, int timeoutInSeconds)
		{
			LastBalloon = text;
			ToolTipIcon tip = type == NotifyInfoFlags.Error ? ToolTipIcon.Error : type == NotifyInfoFlags.Warning ? ToolTipIcon.Warning : ToolTipIcon.Info;
			icon.ShowBalloonTip(timeoutInSeconds * 1000, title, text, tip);
		}

		/// <summary>Takes the icon off the tray and frees it.</summary>
		public void Remove()
		{
			icon.Visible = false;
			icon.Dispose();
		}
	}
}
