using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore {
	/// <summary>
	/// Product package.
	/// </summary>
	public class ProductPackage : BridgedObject {
		/// <summary>
		/// Price is the store's own string; the localized price with currency is fetched on demand
		/// through AppStoreInfo.
		/// </summary>
		public ProductPackage(int quantity, string packageId, string name, string description, bool isPromotion, Uri image, Hashtable cargo, Product product, string price, AppStoreInfo appStoreInfo, string objectId) : base(objectId)
		{
			Quantity = quantity;
			PackageId = packageId;
			Name = name;
			Description = description;
			IsPromotion = isPromotion;
			Image = image;
			Cargo = cargo;
			Product = product;
			Price = price;
			AppStoreInfo = appStoreInfo;
		}
		
		/// <summary>
		/// Quantity of this product package.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity { get; private set; }
		
		/// <summary>
		/// Package ID.
		/// </summary>
		/// <value>The package ID.</value>
		public string PackageId { get; private set; }
		
		/// <summary>
		/// Name of this package.
		/// </summary>
		/// <value>The name of the product package.</value>
		public string Name { get; private set; }
		
		/// <summary>
		/// Description.
		/// </summary>
		/// <value>The description of this product.</value>
		public string Description { get; private set; }
		
		/// <summary>
		/// Whether this package is a promotion.
		/// </summary>
		/// <value><c>true</c> if this product package is a promotion; otherwise, <c>false</c>.</value>
		public bool IsPromotion { get; private set; }
		
		/// <summary>
		/// Image URL.
		/// </summary>
		/// <value>The image URL.</value>
		public Uri Image { get; private set; }
		
		/// <summary>
		/// Custom cargo.
		/// </summary>
		/// <value>Custom cargo.</value>
		public Hashtable Cargo { get; private set; }
		
		/// <summary>
		/// The product being offered.
		/// </summary>
		/// <value>The product.</value>
		public Product Product { get; private set; }
		
		/// <summary>
		/// Price of this product package.
		/// </summary>
		/// <value>The price.</value>
		public string Price { get; private set; }
		
		/// <summary>
		/// The app store information.
		/// </summary>
		/// <value>The app store information.</value>
		public AppStoreInfo AppStoreInfo { get; private set; }
		
		public override string ToString()
		{
			// Building this string calls into Java for the local price and needs AppStoreInfo to
			// be non-null.
			return string.Format("[ProductPackage: Quantity={0}, PackageId={1}, Name={2}, Description={3}, IsPromotion={4}, Image={5}, Cargo={6}, Product={7}, Price={8}, AppStoreInfo(local price)={9}]", Quantity, PackageId, Name, Description, IsPromotion, Image, Cargo, Product, Price, AppStoreInfo.LocalPriceWithCurrency);
		}
		
	}

}
