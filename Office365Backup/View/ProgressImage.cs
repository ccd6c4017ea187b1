using System.Windows.Forms;

namespace Office365Backup.View
{
	/// <summary>
	/// A small "please wait" window shown while a file is read
	/// </summary>
	public partial class ProgressImage : Form
	{
		/// <summary>
		/// The window has no close box, so its owner must call Close.
		/// </summary>
		public ProgressImage()
		{
			InitializeComponent();
		}
	}
}
