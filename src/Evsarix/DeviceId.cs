/*
 * Settable holder for device identifiers, any of which may be null. IdfaTrack is a nullable bool
 * and Table keeps a raw Hashtable. ToString prints all eleven properties in declaration order.
 */
using System.Collections;

namespace Evsarix
{
	public class DeviceId
	{
		public DeviceId ()
		{
		}

		public string AndroidId { get; set;}
		public string InstallId { get; set;}
		public string Mac { get; set;}
		public string Odin1 { get; set;}
		public string OpenUdid { get; set;}
		public string SerialNo { get; set;}
		public string TelephonyDeviceId { get; set;}
		public string Idfa { get; set;}
		public bool? IdfaTrack { get; set;}
		public string Idfv { get; set;}
		public Hashtable Table { get; set;}	

		public override string ToString ()
		{
			string format = "[DeviceId: AndroidId={0}, InstallId={1}, Mac={2}, Odin1={3}, OpenUdid={4}, SerialNo={5}, TelephonyDeviceId={6}, Idfa={7}, IdfaTrack={8}, Idfv={9}, Table={10}]";
			return string.Format (format,AndroidId, InstallId, Mac, Odin1, OpenUdid, SerialNo, TelephonyDeviceId, Idfa, IdfaTrack, Idfv, Table);
		}
	}
}
