using System.Drawing;
using System.Windows.Forms;

namespace OutShareAddin
{
	/// <summary>
	/// Turns a bitmap into the OLE picture a command bar button takes for its face and mask.
	/// AxHost alone can make one, through its protected GetIPictureDispFromPicture, so the class
	/// derives from it only to reach that member; it is never created.
	/// </summary>
	internal class OLECvt : AxHost
	{
		private OLECvt() : base("{63109182-966B-4e3c-A8B2-8BC4A88D221C}")
		{
		}

		public static stdole.IPictureDisp ToOLE_IPictureDisp(Image image)
		{
			return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
		}
	}
}
