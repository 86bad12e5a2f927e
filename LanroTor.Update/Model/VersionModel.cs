/*
 * Derives the URLs of five XML data files from one base UpdateLink by appending a fixed file name
 * after a slash. Each property recomputes its value on every read from the current UpdateLink.
 */
namespace LANROTOR.Update.Model
{
	public class VersionModel
	{
		public string UpdateLink { get; set; }

		public string MucLucLink
		{
			get { return string.Format("{0}/mucluc.xml", UpdateLink); }
		}

		public string DanhMucLink
		{
			get { return string.Format("{0}/danhmuc.xml", UpdateLink); }
		}

		public string SachLink
		{
			get { return string.Format("{0}/sach.xml", UpdateLink); }
		}

		public string TacGiaLink
		{
			get { return string.Format("{0}/tacgia.xml", UpdateLink); }
		}

		public string TrangLink
		{
			get { return string.Format("{0}/trang.xml", UpdateLink); }
		}
	}
}
