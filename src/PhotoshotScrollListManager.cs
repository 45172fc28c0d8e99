using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

/// <summary>
/// Builds the backdrop list and stages the chosen backdrop: the background texture, foreground
/// overlay, camera and character transforms, and the optional boyfriend model.
/// </summary>
public class PhotoshotScrollListManager : MonoBehaviour {
	
	/// <summary>
    /// The scene background object.
    /// </summary>
	public GameObject sceneBgObj;
	
	/// <summary>
    /// The ui camera anchor object.
    /// </summary>
	public GameObject uiCameraAnchorObj;
	
	/// <summary>
	/// The scroll panel T.
	/// </summary>
	public GameObject scrollPanelT;

	/// <summary>
    /// The current selected object.
    /// </summary>
	private GameObject currentSelectedObj;

	/// <summary>
    /// The main character.
    /// </summary>
    private GameObject mainCharacter;
	
	/// <summary>
    /// The boy friend model.
    /// </summary>
    private GameObject boyfriendModel;
	
	/// <summary>
    /// Use for the boundary check
    /// </summary>
	private bool isZoomingIn;
	
	/// <summary>
    /// The previous sort.
    /// </summary>
	int previousSort;
	
	/// <summary>
	/// The cancel hide.
	/// </summary>
	bool cancelHide;
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
	private void Start() {
		// The drag-finished handler is subscribed once here; LoadItems can be called again without
		// adding another subscription.
		this.scrollPanelT.GetComponent<UIDraggablePanel>().onDragFinished += new UIDraggablePanel.OnDragFinished(this.OnDragItemFinished);
		this.LoadItems();
	}
	
	/// <summary>
	/// Loads the items.
	/// </summary>
	public void LoadItems() {
		// clean up the scroll list
		Transform scrollPanelTrans = this.scrollPanelT.transform;
		int begin = scrollPanelTrans.childCount;
		// Children are destroyed from last to first. Destroy takes effect at end of frame, so
		// until then the old children still count in UIGrid.
		for (int i = begin - 1; i >= 0; i--) {
			Destroy(scrollPanelTrans.GetChild(i).gameObject);
		}

		// I put the background resources in the wearable system, so that I can reuse the wearable code
		ItemSubcategory itemSubcategory = ItemSubcategories.getSubcategory(21);
		
		// load item list
		List<Item> itemList = Items.getItemsFromSubcategory(itemSubcategory.subcategoryid);
		List<int> unlockedIndex = new List<int>();
		for (int i = 0; i < itemList.Count; i++) {
			Item currentItem = itemList[i];
			// Only items that are non-null and need no DLC are candidates for the random starting
			// backdrop.
			if (currentItem != null && Items.requireDLC(currentItem) == false) {
				unlockedIndex.Add(i);
			}
		}
		Log.Debug(itemList.Count);
		// Random.Range with int bounds excludes the maximum, so the index stays inside
		// unlockedIndex. If every item needs DLC the list is empty and the indexing throws.
		int randomSelection = unlockedIndex[Random.Range(0, unlockedIndex.Count)];
		float baseX = 0;
		for (int i = 0; i < itemList.Count; i++) {
			// Null items were skipped above but are used here, so a null entry throws on
			// item.itemName.
			Item item = itemList[i];
			GameObject itemObj = (GameObject) Instantiate(Resources.Load("PhotoBGItem"));
			itemObj.name = item.itemName;
			itemObj.transform.parent = scrollPanelTrans;
			itemObj.GetComponent<PhotoBGItem>().item = item;
			itemObj.GetComponent<PhotoBGItem>().photoBGItemClickHandler += new PhotoBGItem.OnPhotoBGItemClicked(this.OnItemClicked);
			
			itemObj.transform.localPosition = new Vector3(baseX, 0, 0);
			itemObj.transform.localRotation = Quaternion.identity;
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			Transform iconTransform = itemObj.transform.GetChild(0).FindChild("icon");
			// Each item is placed at the running sum of the previous icons' x scale. For example,
			// icons 100 wide sit at x = 0, 100, 200. The grid Reposition at the end may override
			// this.
			baseX += iconTransform.localScale.x;
			if (i == randomSelection) {
				itemObj.GetComponent<PhotoBGItem>().spriteTick.enabled = true;
				this.StartCoroutine(this.GenerateSceneWithMeta(itemObj, item));
				// A negative x offset springs the panel so the selected item is centered, with
				// strength 8.
				SpringPanel.Begin(this.scrollPanelT.gameObject, new Vector3(-itemObj.transform.localPosition.x, this.scrollPanelT.transform.localPosition.y, 0), 8f);
				this.currentSelectedObj = itemObj;
			}
		}
		this.scrollPanelT.GetComponent<UIGrid>().repositionNow = true;
		this.scrollPanelT.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Generates the scene with index.
	/// </summary>
	///	<param name='itemObj'>
	/// Item object.
	/// </param>
	///	<param name='item'>
	/// Item.
	/// </param>
	private IEnumerator GenerateSceneWithMeta(GameObject itemObj, Item item) {
		string fileName = string.Empty;
		int numOfPPL = 1;
		// object position rotation scale
		Vector3 gPos = Vector3.zero;
		Vector3 gRot = Vector3.zero;
		Vector3 gScale = Vector3.zero;
		Vector3 bfPos = Vector3.zero;
		Vector3 bfRot = Vector3.zero;
		Vector3 bfScale = Vector3.zero;
		// camera position rotation scale
		Vector3 BKPos = Vector3.zero;
		Vector3 BKRot = Vector3.zero;
		Vector3 BKScale = Vector3.zero;
		// texMeta is JSON holding fileName, numOfPerson and a onePerson or twoPerson block. A null
		// decode skips every step below, leaving the current backdrop in place.
		Hashtable metaHash = (Hashtable) MiniJSON.JsonDecode(item.texMeta);
		if (metaHash != null) {
			fileName = string.Empty + metaHash["fileName"];
			numOfPPL = int.Parse(string.Empty + metaHash["numOfPerson"]);
			// if we load one boyfriend and two people
			if ((Globals.mainPlayer.CurrentBoyfriendId != -1) && (numOfPPL > 1)) {
				Hashtable twoPersonHash = (Hashtable) metaHash["twoPerson"];
				Hashtable gHash = (Hashtable) twoPersonHash["0"];
				Hashtable bfHash = (Hashtable) twoPersonHash["1"];
				
				// BKcamera [position]x,y,z,[rotation]x,y,z,[scale]x,y,z
				string[] BKTr = ((string) twoPersonHash["BKCamera"]).Split(',');
				
				// transform [position]x,y,z,[rotation]x,y,z,[scale]x,y,z
				string[] gTr = ((string) gHash["transform"]).Split(',');
				string[] bfTr = ((string) bfHash["transform"]).Split(',');
				
				// position
				gPos = new Vector3(float.Parse(gTr[0], CultureInfo.InvariantCulture), float.Parse(gTr[1], CultureInfo.InvariantCulture), float.Parse(gTr[2], CultureInfo.InvariantCulture));
				// rotation
				gRot = new Vector3(float.Parse(gTr[3], CultureInfo.InvariantCulture), float.Parse(gTr[4], CultureInfo.InvariantCulture), float.Parse(gTr[5], CultureInfo.InvariantCulture));
				// scale
				gScale = new Vector3(float.Parse(gTr[6], CultureInfo.InvariantCulture), float.Parse(gTr[7], CultureInfo.InvariantCulture), float.Parse(gTr[8], CultureInfo.InvariantCulture));
				
				// position
				bfPos = new Vector3(float.Parse(bfTr[0], CultureInfo.InvariantCulture), float.Parse(bfTr[1], CultureInfo.InvariantCulture), float.Parse(bfTr[2], CultureInfo.InvariantCulture));
				// rotation
				bfRot = new Vector3(float.Parse(bfTr[3], CultureInfo.InvariantCulture), float.Parse(bfTr[4], CultureInfo.InvariantCulture), float.Parse(bfTr[5], CultureInfo.InvariantCulture));
				// scale
				bfScale = new Vector3(float.Parse(bfTr[6], CultureInfo.InvariantCulture), float.Parse(bfTr[7], CultureInfo.InvariantCulture), float.Parse(bfTr[8], CultureInfo.InvariantCulture));
				
				// position
				BKPos = new Vector3(float.Parse(BKTr[0], CultureInfo.InvariantCulture), float.Parse(BKTr[1], CultureInfo.InvariantCulture), float.Parse(BKTr[2], CultureInfo.InvariantCulture));
				// rotation
				BKRot = new Vector3(float.Parse(BKTr[3], CultureInfo.InvariantCulture), float.Parse(BKTr[4], CultureInfo.InvariantCulture), float.Parse(BKTr[5], CultureInfo.InvariantCulture));
				// scale
				BKScale = new Vector3(float.Parse(BKTr[6], CultureInfo.InvariantCulture), float.Parse(BKTr[7], CultureInfo.InvariantCulture), float.Parse(BKTr[8], CultureInfo.InvariantCulture));
				// load the boyfriend
				if (this.boyfriendModel == null) {
					// The model is built once and reused. If the mesh fails to load,
					// boyfriendModel stays null and the scene is staged without him.
					yield return this.StartCoroutine(this.GetBoyfriendMesh(Boyfriends.GetBoyfriend(Globals.mainPlayer.CurrentBoyfriendId)));
					if (this.boyfriendModel != null) {
						this.boyfriendModel.name = "BOYFRIEND";
						this.boyfriendModel.AddComponent<CharacterManager>();
						this.boyfriendModel.GetComponent<CharacterManager>().InsertShadow();
						this.boyfriendModel.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReferenceBF"));
					}
				} else {
					this.boyfriendModel.SetActive(true);
				}
				if (this.boyfriendModel != null) {
					// World position is set, but rotation and scale are local, which assumes the
					// model sits at root or under an identity parent.
					this.boyfriendModel.transform.position = bfPos;
					this.boyfriendModel.transform.localEulerAngles = bfRot;
					this.boyfriendModel.transform.localScale = bfScale;
					// The clip is added only if missing, so reselecting a backdrop does not
					// duplicate it.
					if (this.boyfriendModel.animation.GetClip("BF_photo") == null) {
						this.boyfriendModel.animation.AddClip((Resources.Load("CharacterAssets/Animation/BF_photo") as AnimationClip), "BF_photo");
					}
					this.boyfriendModel.animation.wrapMode = WrapMode.Loop;
					this.boyfriendModel.animation.Play("BF_photo");
				}
			} else {
				if (this.boyfriendModel != null) {
					this.boyfriendModel.SetActive(false);
				}
				Hashtable onePersonHash = (Hashtable) metaHash["onePerson"];
				// BKcamera [position]x,y,z,[rotation]x,y,z,[scale]x,y,z
				string[] onePersonBK = ((string) onePersonHash["BKCamera"]).Split(',');
				string[] onePersonTr = ((string) onePersonHash["transform"]).Split(',');
				// position
				gPos = new Vector3(float.Parse(onePersonTr[0], CultureInfo.InvariantCulture), float.Parse(onePersonTr[1], CultureInfo.InvariantCulture), float.Parse(onePersonTr[2], CultureInfo.InvariantCulture));
				// rotation
				gRot = new Vector3(float.Parse(onePersonTr[3], CultureInfo.InvariantCulture), float.Parse(onePersonTr[4], CultureInfo.InvariantCulture), float.Parse(onePersonTr[5], CultureInfo.InvariantCulture));
				// scale
				gScale = new Vector3(float.Parse(onePersonTr[6], CultureInfo.InvariantCulture), float.Parse(onePersonTr[7], CultureInfo.InvariantCulture), float.Parse(onePersonTr[8], CultureInfo.InvariantCulture));
				
				// position
				BKPos = new Vector3(float.Parse(onePersonBK[0], CultureInfo.InvariantCulture), float.Parse(onePersonBK[1], CultureInfo.InvariantCulture), float.Parse(onePersonBK[2], CultureInfo.InvariantCulture));
				// rotation
				BKRot = new Vector3(float.Parse(onePersonBK[3], CultureInfo.InvariantCulture), float.Parse(onePersonBK[4], CultureInfo.InvariantCulture), float.Parse(onePersonBK[5], CultureInfo.InvariantCulture));
				// scale
				BKScale = new Vector3(float.Parse(onePersonBK[6], CultureInfo.InvariantCulture), float.Parse(onePersonBK[7], CultureInfo.InvariantCulture), float.Parse(onePersonBK[8], CultureInfo.InvariantCulture));
			}
			// put the camer refrence object
			GameObject bkCamera = GameObject.Find("BKCamera");
			bkCamera.transform.position = BKPos;
			bkCamera.transform.localEulerAngles = BKRot;
			bkCamera.transform.localScale = BKScale;
			
			GameObject girlParent = GameObject.Find("GirlParent");
			girlParent.transform.position = gPos;
			girlParent.transform.localEulerAngles = gRot;
			girlParent.transform.localScale = gScale;
			
			// render background
			this.StartCoroutine(this.RenderBackground(itemObj, item, fileName));

			// render foreground
			this.StartCoroutine(this.RenderForeground(itemObj, fileName));
		}
	}
	
	/// <summary>
	/// Renders the foreground.
	/// </summary>
	/// <returns>
	/// The foreground.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	private IEnumerator RenderForeground(GameObject itemObj, string fileName) {
		Camera uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		// A prefab from Resources takes priority. Otherwise the <fileName>_foreground.dlc bundle
		// is loaded from persistentDataPath at cache version 1.
		Object prefab = Resources.Load("PhotoshotBackgrounds/" + fileName + "_foreground");
		if (prefab == null) {
			WWW www = WWW.LoadFromCacheOrDownload("file://" + Application.persistentDataPath + "/" + fileName + "_foreground.dlc", 1);
			yield return www;
			// Another backdrop clicked during the load takes this foreground's place.
			if (this.currentSelectedObj != itemObj) {
				www.Dispose();
				yield break;
			}
			try {
				prefab = www.assetBundle.mainAsset as GameObject;
				// Unload(false) frees the bundle but keeps the loaded asset, which the Instantiate
				// below still needs.
				www.assetBundle.Unload(false);
			} catch (System.Exception e) {
				// A missing or broken bundle throws inside the try. It is logged, and the backdrop
				// is shown with no foreground.
				prefab = null;
				Log.Debug (e.Message);
			}
			www.Dispose();
		}
		if (prefab != null) {
			GameObject foregroundObj = Instantiate(prefab) as GameObject;
			foregroundObj.name = fileName + "_foreground";
			// The object is named and parented under the UI camera anchor, so OnItemClicked can
			// find it by name and destroy it.
			foregroundObj.transform.parent = this.uiCameraAnchorObj.transform;
			foregroundObj.transform.localPosition = Vector3.zero;
			foregroundObj.transform.localEulerAngles = Vector3.zero;
			foregroundObj.transform.localScale = new Vector3(1, 1, 1);
			UIAnchor[] uiAnchors = foregroundObj.GetComponentsInChildren<UIAnchor>();
			foreach (UIAnchor anc in uiAnchors) {
				// The anchors in the prefab are pointed at the scene's UICamera, because a prefab
				// cannot keep a reference to a scene object.
				anc.uiCamera = uiCamera;
			}
		}
	}
	
	/// <summary>
	/// Renders the background.
	/// </summary>
	/// <returns>
	/// The background.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	private IEnumerator RenderBackground(GameObject itemObj, Item item, string fileName) {
		UITexture sceneBgTexture = this.sceneBgObj.GetComponent<UITexture>();
		Texture2D tex = (Texture2D) Resources.Load("PhotoshotBackgrounds/" + fileName);
		if (tex == null) {
			// The fallback path uses item.meta, not the fileName from texMeta. On error tex stays
			// null and the material gets no texture.
			WWW loader = new WWW("file://" + Application.persistentDataPath + Path.DirectorySeparatorChar + item.meta + ".png");
			yield return loader;
			// Another backdrop clicked during the load has its own background.
			if (this.currentSelectedObj != itemObj) {
				yield break;
			}
			if (loader.error != null) {
				Log.Debug ("Photoshot Download the background error!");
			} else if (loader.texture != null) {
				tex = loader.texture;
			} else {
				Log.Debug ("Photoshot Cannot load the texture!");
			}
		}
		// set the texture (with the unlit/texture shader)
		sceneBgTexture.material = new Material(Shader.Find("Unlit/Texture"));
		sceneBgTexture.material.mainTexture = tex;
		// A load that finished after another click stopped above, so this is the item clicked last.
		this.currentSelectedObj = itemObj;
	}
	
	/// <summary>
	/// Raises the drag item finished event.
	/// </summary>
	void OnDragItemFinished() {
	}

    /// <summary>
    /// Ons the item clicked.
    /// </summary>
    /// <param name="photoBGItemObj">Item object.</param>
	public void OnItemClicked(GameObject photoBGItemObj) {
		if (photoBGItemObj != null) {
			PhotoBGItem photoBGItem = photoBGItemObj.GetComponent<PhotoBGItem>();
            Item item = photoBGItem.item;
			// Unload the model
            if (this.currentSelectedObj != null) {
                Item currentItem = this.currentSelectedObj.GetComponent<PhotoBGItem>().item;
                // Clicking the already selected backdrop does nothing.
                if (currentItem.itemName.Equals(item.itemName)) {
                    return;
                }
                // change the current selcted item's state
                this.currentSelectedObj.GetComponent<PhotoBGItem>().spriteTick.enabled = false;
                // parse the current selected item's meta
                Hashtable metaHash = (Hashtable) MiniJSON.JsonDecode(currentItem.texMeta);
                string fileName = string.Empty + metaHash["fileName"];
                // find out the foreground object and destory it
                Transform foregroundObj = this.uiCameraAnchorObj.transform.FindChild(fileName + "_foreground");
                if (foregroundObj != null) {
                    Destroy(foregroundObj.gameObject);
                }
            }
            // change the item state
            photoBGItem.spriteTick.enabled = !photoBGItem.spriteTick.enabled;
            // move the item to center
            SpringPanel.Begin(this.scrollPanelT.gameObject, new Vector3(-photoBGItemObj.transform.localPosition.x, this.scrollPanelT.transform.localPosition.y, 0), 8f);
            // generate the scene
            this.StartCoroutine(this.GenerateSceneWithMeta(photoBGItemObj, item));
            this.currentSelectedObj = photoBGItemObj;
		}
	}
	
	/// <summary>
	/// zooms the in.
	/// </summary>
	public void zoomIn() {
		// primiary bg
		Transform magnifyAnc = GameObject.Find("BGCamera").transform.FindChild("Anchor");
		magnifyAnc.GetComponent<PositionTweener>().Forward();
		// primiary bk
		GameObject bkCamera = GameObject.Find("BKCamera");
		bkCamera.GetComponent<PositionTweener>().Forward();
		this.isZoomingIn = true;
	}
	
	/// <summary>
	/// zooms the out.
	/// </summary>
	public void zoomOut() {
		// primiary bg
		Transform magnifyAnc = GameObject.Find("BGCamera").transform.FindChild("Anchor");
		magnifyAnc.GetComponent<PositionTweener>().Backward();
		// primiary bk
		GameObject bkCamera = GameObject.Find("BKCamera");
		bkCamera.GetComponent<PositionTweener>().Backward();
		this.isZoomingIn = false;
	}
	
	/// <summary>
	/// Determines whether this instance is zooming.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is zooming; otherwise, <c>false</c>.
	/// </returns>
	public bool isZooming() {
		return this.isZoomingIn;
	}
	
	/// <summary>
	/// Goes up.
	/// </summary>
	public void goUp() {
        Log.Debug("going up");
		// goUp passes -5 and goDown passes 5, but relativeItem has an empty body.
		this.relativeItem(-5);
	}
	
	/// <summary>
	/// Goes down.
	/// </summary>
	public void goDown() {
        Log.Debug("going down");
		this.relativeItem(5);
	}
	
	/// <summary>
	/// Relatives the item.
	/// </summary>
	/// <param name='position'>
	/// Position.
	/// </param>
	public void relativeItem(int position) {
	}
	
	/// <summary>
    /// Get boyfriend model
    /// </summary>
    /// <returns>the GameObject of boyfriend model</returns>
    /// <param name="bf">boyfriends to get</param>
    private IEnumerator GetBoyfriendMesh(Boyfriend bf) {
        GameObject boyfriendObj = null;

        Object o = Resources.Load("Boyfriends/" + bf.meshName);

        if (o == null) {
            string filePath = Application.persistentDataPath + "/" + bf.meshName + ".dlc";
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo != null && fileInfo.Exists) {
                WWW bundle = new WWW("file://" + filePath);
                yield return bundle;
				if (bundle.error != null) {
					Log.Debug ("Photoshot Cannot load the boyfriend " + bf.meshName + " from path: " + filePath);
				} else if (bundle.assetBundle != null) {
                    boyfriendObj = (GameObject) Instantiate(bundle.assetBundle.mainAsset);
                    bundle.assetBundle.Unload(false);
                    // fix all the materials
                    SkinnedMeshRenderer[] smrs = boyfriendObj.GetComponentsInChildren<SkinnedMeshRenderer>();
                    foreach(SkinnedMeshRenderer smr in smrs) {
                        foreach (Material material in smr.materials) {
                            // The Resources shader name is the original name with spaces, slashes
                            // and hyphens removed. Shaders in bundles are re-bound to local ones,
                            // or else looked up again by name.
                            string shaderName = material.shader.name.Replace(" ", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty);
                            Shader shader = Resources.Load("Shaders/" + shaderName) as Shader;
                            if (shader != null) {
                                material.shader = shader;
                            } else {
                                material.shader = Shader.Find(material.shader.name);
                            }
                        }
                    }
                } else {
                    Log.Debug ("Photoshot the boyfriend " + bf.meshName + " asset bundle is null from path: " + filePath);
                }
            }
            else
            {
                Log.Warning("PATH FAIL:" + bf.meshName);
            }
        } else {
            boyfriendObj = (GameObject) Instantiate(o);
        }
        // This is assigned even on failure, so a null here means that loading failed.
        this.boyfriendModel = boyfriendObj;
	}
}
