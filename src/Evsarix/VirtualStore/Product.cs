using System;
using System.Collections;

namespace Evsarix.VirtualStore {
	/// <summary>
	/// Product.
	/// </summary>
	public class Product : BridgedObject {
		/// <summary>
		/// The objectId links this C# copy to its native object; the other fields are snapshots
		/// taken at construction.
		/// </summary>
		public Product(Uri image, string id, string name, string description, Hashtable cargo, ProductType productType, string objectId) : base(objectId) {
			Image = image;
			Id = id;
			Name = name;
			Description = description;
			Cargo = cargo;
			ProductType = productType;
		}
		
		/// <summary>
		/// Image URL.
		/// </summary>
		/// <value>The image URL.</value>
		public Uri Image { get; private set; }
		
		/// <summary>
		/// Product ID.
		/// </summary>
		/// <value>The product ID.</value>
		public string Id { get; private set; }
		
		/// <summary>
		/// Product name</value>
		public string Name { get; private set; }
		
		/// <summary>
		/// Product description.
		/// </summary>
		/// <value>The product description.</value>
		public string Description { get; private set; }
		
		/// <summary>
		/// Custom cargo.
		/// </summary>
		/// <value>The custom cargo.</value>
		public Hashtable Cargo { get; private set; }
		
		/// <summary>
		/// Product type.
		/// </summary>
		/// <value>The product type.</value>
		public ProductType ProductType { get; private set; }
		
		public override string ToString()
		{
			// Image and cargo print through their own ToString; a null field prints as empty.
			return string.Format("[Product: Image={0}, Id={1}, Name={2}, Description={3}, Cargo={4}, ProductType={5}, ObjectId={6}]", Image, Id, Name, Description, Cargo, ProductType, ObjectId);
		}
		
		
	}

}
