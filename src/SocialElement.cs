/// <summary>
/// Holds one social account of a given network type, with its ID, names and login fields.
/// </summary>
public class SocialElement {
	public enum TYPE {
		FACEBOOK,
		GOOGLEPLUS,
		TWITTER,
	}

	public TYPE socialType;
	public string socialId;
	public string appearName;
	public string loginName;
	public string loginPassword;

	public SocialElement(TYPE t){
		socialType = t;
	}
}
