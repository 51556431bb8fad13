using System.Windows.Forms;

namespace LanveRen
{
	public class COMMX
	{
		/// <summary>A yes/no question; true for yes.</summary>
		public bool display_C_OK(string question)
		{
			return MessageBox.Show(question, "LanveRen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
