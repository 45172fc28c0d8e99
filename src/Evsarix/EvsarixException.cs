/*
 * An exception that carries only a message, handed to the base Exception.
 */
using System;
namespace Evsarix {
	public class EvsarixException : Exception {
		public EvsarixException (string str) : base(str) {
		}
	}
}
