/// <summary>
/// Holds one DLC package record, its id, platform, hash, URL and owning DLC id; the one-argument
/// constructor leaves the rest at default values.
/// </summary>
public class DLCPackage {
	public int packageId;
	public string platform;
	public string hashValue;
	public string url;
	public int dlcId;
	
	public DLCPackage ( int _packageId, string _platform, string _hashValue, string _url, int _dlcId ) {
		packageId = _packageId;
		platform = _platform;
		hashValue = _hashValue;
		url = _url;
		dlcId = _dlcId;
	}
	
	public DLCPackage ( int _packageId ) {
		packageId = _packageId;
	}
}
