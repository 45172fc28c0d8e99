/*
 * Declares the store error hierarchy on top of EvsarixException. Each subclass only forwards its
 * message, so the type alone shows which failure occurred: a missing package or product, or an
 * in-app purchase problem with payment, package id, store SKU, restore or receipt.
 */
using UnityEngine;

namespace Evsarix.VirtualStore {
	public class VirtualStoreException : EvsarixException {
		
		public VirtualStoreException(string str) : base (str) {
		}
	}
	
	public class VirtualStoreProductPackageNotFoundException : VirtualStoreException {
		public VirtualStoreProductPackageNotFoundException(string msg) : base (msg) {}
	}
	
	public class VirtualStoreProductNotFoundException : VirtualStoreException {
		public VirtualStoreProductNotFoundException(string msg) : base (msg) {}
	}
	
	
	//IAP specific exceptions
	public class VirtualStoreIapPaymentNotAllowedException : VirtualStoreException {
		/// <summary>
		/// The in-app purchase exceptions share VirtualStoreException as their base, so catching
		/// that one type covers them together with the not-found cases.
		/// </summary>
		public VirtualStoreIapPaymentNotAllowedException(string msg) : base (msg) {}
	}
	
	public class VirtualStoreIapPackageIdNotAvailableException : VirtualStoreException {
		public VirtualStoreIapPackageIdNotAvailableException(string msg) : base (msg) {}
	}

	public class VirtualStoreIapAppStoreSkuNotAvailableException : VirtualStoreException {
		public VirtualStoreIapAppStoreSkuNotAvailableException(string msg) : base (msg) {}
	}
	
	public class VirtualStoreIapRestoreException : VirtualStoreException {
		public VirtualStoreIapRestoreException(string msg) : base (msg) {}
	}
	
	public class VirtualStoreIapBadReceiptException : VirtualStoreException {
		public VirtualStoreIapBadReceiptException(string msg) : base (msg) {}
	}
}
