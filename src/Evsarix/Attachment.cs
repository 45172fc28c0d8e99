/*
 * Value holder for an attachment's url, checksum, file name and cargo table. ToTable turns these
 * into a Hashtable keyed "fileName", "url", "cargo" and "checksum".
 */
using System.Collections;

namespace Evsarix {
	public class Attachment
	{

		public Attachment (string url, string checksum, string fileName, Hashtable cargo)
		{
			Url = url;
			Checksum = checksum;
			FileName = fileName;
			Cargo = cargo;
		}

		public string Url { get; private set; }

		public string Checksum { get; private set; }

		public string FileName { get; private set; }

		public Hashtable Cargo { get; private set; }

		public Hashtable ToTable ()
		{
			// Hashtable accepts null values, so null fields become null entries instead of being
			// left out.
			Hashtable attachmentTable = new Hashtable();
			attachmentTable.Add("fileName", FileName);
			attachmentTable.Add("url", Url);
			attachmentTable.Add("cargo", Cargo);
			attachmentTable.Add("checksum", Checksum);
			return attachmentTable;
		}
	

		public override string ToString ()
		{
			string format = "[Attachment: Url={0}, Checksum={1}, FileName={2}, Cargo={3}]";
			return string.Format (format, Url, Checksum, FileName, Cargo);
		}


	}
}
