/*
 * Decodes store messages from the device into ProductPackage, Product and ProductMessage objects
 * and calls the matching method on the registered callback. A callback that implements both store
 * interfaces is offered every message, and each switch acts only on its own method names and skips
 * the rest. extractProductPackage builds a package together with its nested product through
 * extractProduct, and both read their image through extractUri.
 */
using System;
using System.Collections;

namespace Evsarix.VirtualStore {
	/// <summary>
	/// Purchase and product message handler. Both checks run, like the other handlers.
	/// </summary>
	public class VirtualStoreUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {

		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback) {
			//purchase
			if (evsarixCallback is IProductPurchaseStatusCallback) {
				IProductPurchaseStatusCallback callback = evsarixCallback as IProductPurchaseStatusCallback;
				Hashtable param = evsarixUnityMessage.Params;
				switch (evsarixUnityMessage.Method) {
				case "onProductPurchaseComplete":
					callback.OnProductPurchaseComplete(extractProductPackage(param.OptTable("productPackage")));
					break;
				case "onProductPurchaseFail":
					callback.OnProductPurchaseFail(extractProductPackage(param.OptTable("productPackage")), new VirtualStoreException(param.OptString("exception")));
					break;
				case "onProductPurchaseCancel":
					callback.OnProductPurchaseCancel(extractProductPackage(param.OptTable("productPackage")));
					break;
				case "onProductRestoreComplete":
					ArrayList productPackages = new ArrayList();
					// Entries keep the array's order in the list given to the callback.
					foreach (object map in param.OptArray("productPackages")) {
						productPackages.Add(extractProductPackage(map as Hashtable));
					}
					callback.OnProductRestoreComplete(productPackages);
					break;
				case "onProductRestoreFail":
					callback.OnProductRestoreFail(new VirtualStoreException(param.OptString("exception")));
					break;
				}
			}

			//product message
			if (evsarixCallback is IProductMessageCallback) {
				IProductMessageCallback callback = evsarixCallback as IProductMessageCallback;
				switch (evsarixUnityMessage.Method) {
				case "onProductMessageReceive":
					Hashtable map = evsarixUnityMessage.Params.OptTable("productMessage");
					Hashtable attachmentMap = map.OptTable("attachment");
					Attachment attachment = new Attachment(attachmentMap.OptString("url"), attachmentMap.OptString("checksum"), attachmentMap.OptString("fileName"), attachmentMap.OptTable("cargo"));
					// A missing quantity gives 0.
					callback.OnProductMessageReceive(new ProductMessage(map.OptString("objectId"), map.OptString("source"), map.OptTable("cargo"), attachment, extractProduct(map.OptTable("product")), (int)map.OptInt("quantity", 0)));
					break;
				}
			}
		}

		private ProductPackage extractProductPackage(Hashtable map) {
			// The app store info keeps only the objectId of its nested table.
			AppStoreInfo appStoreInfo = new AppStoreInfo(map.OptTable("appStoreInfo").OptString("objectId"));
			// Arguments follow the constructor order: quantity, packageId, name, description,
			// promotion flag, image, cargo, product, price, store info, objectId; a missing
			// quantity is 0 and a missing isPromotion is false.
			return new ProductPackage((int)map.OptInt("quantity", 0), map.OptString("packageId"), map.OptString("name"), map.OptString("description"),
				(bool)map.OptBool("isPromotion", false), extractUri(map), map.OptTable("cargo"), extractProduct(map.OptTable("product")),
				map.OptString("price"), appStoreInfo, map.OptString("objectId"));
		}

		/// <summary>
		/// The product type crosses the bridge as its enum member name.
		/// </summary>
		private Product extractProduct(Hashtable map) {
			// A name outside CONSUMABLE, NON_CONSUMABLE and SUBSCRIPTION throws here, which also
			// stops the enclosing package or message from being built.
			ProductType productType = (ProductType)Enum.Parse(typeof(ProductType), map.OptString("productType"));
			return new Product(extractUri(map), map.OptString("id"), map.OptString("name"), map.OptString("description"), map.OptTable("cargo"), productType, map.OptString("objectId"));
		}

		private Uri extractUri(Hashtable map) {
			// Packages and products each read their own image key.
			string image = map.OptString("image");
			// A missing image gives a null Uri; a present one must be an absolute URI, because new
			// Uri(string) throws on a relative string.
			return image != null ? new Uri(image) : null;
		}
	}
}
