using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore {
	
	/// <summary>
	/// Product message.
	/// </summary>
	public class ProductMessage : Message {
		/// <summary>
		/// Product and quantity are snapshots; text lookups go through the native object named by
		/// objectId.
		/// </summary>
		public ProductMessage(string objectId, string source, Hashtable cargo, Attachment attachment, Product product, int quantity) : base(objectId, source, cargo, attachment)
		{
			Product = product;
			Quantity = quantity;
		}
		
		/// <summary>
		/// The product.
		/// </summary>
		/// <value>The product.</value>
		public Product Product { get; private set; }
		
		/// <summary>
		/// Quantity.
		/// </summary>
		/// <value>The quantity.</value>>
		public int Quantity { get; private set; }
		
		/// <summary>
		/// Localized product message.
		/// </summary>
		/// <returns>The text.</returns>
		/// <remarks>
		/// This function will not throw an exception if the localized text cannot be obtained. It
		/// will return an empty string in that case.
		/// This is a convenience function as to avoid bridging more enums and classes.
		/// Use GetText(string defaultString) to supply another String: e.g. to localize client-side with your own localized strings.
		/// </remarks>
		public string GetText() {
			// The native object must still be registered under ObjectId, since the text comes from
			// Java on each call.
			AndroidJavaObject obj = ReferenceManager.INSTANCE.GetNativeObject(ObjectId);
			return obj.Call<string>("getText");
		}
		
		/// <summary>
		/// Localized product message, with a default string supplied if the localized string is not available.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="defaultString">The default string to supply for localization if not available.</param>
		/// <remarks>
		/// This is a convenience function as to avoid bridging more enums and classes.
		/// </remarks>
		public string GetText(string defaultString) {
			AndroidJavaObject obj = ReferenceManager.INSTANCE.GetNativeObject(ObjectId);
			// The default string goes to Java, which decides when to use it.
			return obj.Call<string>("getText", defaultString);
		}
		
		
		public override string ToString()
		{
			// The base part is appended after a newline so nested message fields stay readable in
			// logs.
			return string.Format("[ProductMessage: Product={0}, Quantity={1}]", Product, Quantity) + "\n  [base]" + base.ToString();
		}		
	}
}
