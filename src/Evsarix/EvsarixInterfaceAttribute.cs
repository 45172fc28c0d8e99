/*
 * Attribute usable on any target, carrying optional Android proxy, iOS proxy and Unity handler
 * class names, each null unless set.
 */
using System;
namespace Evsarix {
	[AttributeUsageAttribute(System.AttributeTargets.All)]
	public class EvsarixInterfaceAttribute : Attribute {
		public EvsarixInterfaceAttribute () {
		}
		
		public string AndroidProxyClass {
			get;
			set;
		}
		
		public string IosProxyClass {
			get;
			set;
		}
		
		public string UnityHandlerClass {
			get;
			set;
		}
	}
}
