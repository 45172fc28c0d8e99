/*
 * Names the Java class ReferenceManager loads to get its native object manager.
 */
namespace Evsarix {
	public class EvsarixConstant {
		public const string AndroidObjectManagerClassName = "evsarix.unity.androidbridge.core.ObjectManager";
	}
}
