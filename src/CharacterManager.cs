/*
 * Builds and animates a layered character from a player's worn items. EnumGenerateCharacter gives
 * each part one child SkinnedMeshRenderer. ChangePart then loads that part's mesh from Resources
 * or a .dlc asset bundle and rebinds its bones by name to this character's transforms, after which
 * FacialStuff applies colours, textures and morph targets. previousData remembers each part's last
 * item so that rebuilds reload only the parts that changed. A queue advanced in Update crossfades
 * clips on each child with an Animation and reports finished clips through onAnimEnd, while static
 * helpers build random default outfits as comma-separated item ids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Globalization;

public class CharacterManager : MonoBehaviour
{
	/// <summary>
	/// Set by EnumGenerateCharacter; ChangePart and FacialStuff read worn items from it, so a build
	/// must run first.
	/// </summary>
	private Player profile = null;
	private Character character = null;

	/// <summary>
	/// The head item is the playing clip; Update drops it only when another item follows or it does
	/// not loop, so the last looping item keeps repeating.
	/// </summary>
	public List<AnimationQueueItem> animationQueue = new List<AnimationQueueItem> ();
	/// <summary>
	/// Maps a part name to the key last applied: the item id, the id plus "_b" for the alternative
	/// mesh, or empty for no item. An equal key lets a rebuild skip that part.
	/// </summary>
	private Dictionary<string,string> previousData = new Dictionary<string,string> ();
	/// <summary>
	/// One renderer per part, on a child named after the part, created once and reused; a part name
	/// not created here throws KeyNotFoundException in ChangePart.
	/// </summary>
	private Dictionary<string,SkinnedMeshRenderer> targetSmr = new Dictionary<string,SkinnedMeshRenderer> ();
	private Transform[] hips = null;

	/// <summary>
	/// Update calls it with the name of the clip that has just stopped.
	/// </summary>
	public OnCharacterManagerAnimationEnd onAnimEnd = null;

	public delegate void OnCharacterManagerAnimationEnd(string animationName);

	void Start ()
	{

	}

	/// <summary>
	/// Returns the subcategory of each non-excluded id that no item in itemLists belongs to.
	/// Example: an empty list returns every non-excluded id, and a list covering all of them
	/// returns an empty list.
	/// </summary>
	public static List<ItemSubcategory> CheckForMissingStandardSubcategory (List<Item> itemLists)
	{
		List<ItemSubcategory> retList = new List<ItemSubcategory> ();

		foreach(ItemSubcategories.Id i in System.Enum.GetValues(typeof(ItemSubcategories.Id))) {
			if(!i.Equals(ItemSubcategories.Id.ACCESSORIES)
				&& !i.Equals(ItemSubcategories.Id.COAT)
				&& !i.Equals(ItemSubcategories.Id.SOCKS)
				&& !i.Equals(ItemSubcategories.Id.LEGGINGS)
				&& !i.Equals(ItemSubcategories.Id.HANDBAGS)
				&& !i.Equals(ItemSubcategories.Id.HAT)
				&& !i.Equals(ItemSubcategories.Id.GLASSES)
				&& !i.Equals(ItemSubcategories.Id.NECKLACE)
				&& !i.Equals(ItemSubcategories.Id.PHOTOSHOTBG)
				&& !i.Equals(ItemSubcategories.Id.SHOES)
				&& !i.Equals(ItemSubcategories.Id.DRESS)
				&& !i.Equals(ItemSubcategories.Id.SKIRT)
				&& !i.Equals(ItemSubcategories.Id.TROUSERS)
				&& !i.Equals(ItemSubcategories.Id.TOP)) {
				bool itemFound = false;
				for(int j=0;j<itemLists.Count;j++) {
					Item item = itemLists[j];
					if(item.subCategoryId == (int)i) {
						itemFound = true;
					}
				}

				if(itemFound == false) {	// non of the current itemLists belongs to this subCate, so add to the list
					retList.Add(ItemSubcategories.getSubcategory((int)i));
				}
			}
		}

		return retList;
	}

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 1; a
	/// null subcategory returns null.
	/// </summary>
	public static Item GenerateRandomDefaultWearingItemForSubcategory (ItemSubcategory subcat)
	{
		Item retItem = null;
		if(subcat != null) {
			List<Item> itemLists = Items.getItemsFromSubcategory(subcat.subcategoryid);
			int i = UnityEngine.Random.Range(0, itemLists.Count);
			return itemLists[i];
		}

		return retItem;
	}

	/// <summary>
	/// Picks one random purchased item id per non-excluded subcategory and joins them with commas;
	/// this excluded set also leaves out PANTIES and BRA. Returns empty when the item catalogue is
	/// null or empty.
	/// </summary>
	public static string GenerateRandomDefaultFacialItemString ()
	{
		string retStr = string.Empty;

		if(Items.allItems != null && Items.allItems.Count > 0) {
			// Apply random facial item, exclude accessories
			foreach(ItemSubcategories.Id i in System.Enum.GetValues(typeof(ItemSubcategories.Id))) {
				if(!i.Equals(ItemSubcategories.Id.ACCESSORIES)
					&& !i.Equals(ItemSubcategories.Id.COAT)
					&& !i.Equals(ItemSubcategories.Id.SOCKS)
					&& !i.Equals(ItemSubcategories.Id.LEGGINGS)
					&& !i.Equals(ItemSubcategories.Id.HANDBAGS)
					&& !i.Equals(ItemSubcategories.Id.HAT)
					&& !i.Equals(ItemSubcategories.Id.GLASSES)
					&& !i.Equals(ItemSubcategories.Id.NECKLACE)
					&& !i.Equals(ItemSubcategories.Id.PANTIES)
					&& !i.Equals(ItemSubcategories.Id.BRA)
					&& !i.Equals(ItemSubcategories.Id.PHOTOSHOTBG)
					&& !i.Equals(ItemSubcategories.Id.SHOES)
					&& !i.Equals(ItemSubcategories.Id.DRESS)
					&& !i.Equals(ItemSubcategories.Id.SKIRT)
					&& !i.Equals(ItemSubcategories.Id.TROUSERS)
					&& !i.Equals(ItemSubcategories.Id.TOP)) {
					List<Item> itemLists = Items.getPurchasedItemsFromSubcategory((int)i, Globals.mainPlayer);
					int j = UnityEngine.Random.Range(0, itemLists.Count);

					retStr+= itemLists[j].itemId+",";
				}
			}
			retStr = retStr.TrimEnd(',');
		}
		return retStr;
	}

	public static List<Item> GenerateRandomDefaultWearingItem ()
	{
		string retStr = GenerateRandomDefaultWearingItemString();
		List<Item> retList = Items.stringToItemList(retStr);
		return retList;
	}

	public static string GenerateRandomDefaultWearingItemString ()
	{
		string retStr = GenerateRandomDefaultFacialItemString();
		// The comma is added only after a non-empty facial string, so the result never starts with
		// one.
		if(!retStr.Equals(string.Empty)) {
			retStr+= ",";
		}

		// then append default items
		retStr+= "201,215,186,188,339,374,381,414,"+(UnityEngine.Random.Range(1,3)==1?"180,278,319":"192,190,105");

		return retStr;
	}

	public void PartialGenerateCharacter (Player player, List<ItemSubcategory> pSubcat)
	{
		GenerateCharacter (player);
	}

	/// <summary>
	/// Returns at once; parts load over later frames, and unused assets are unloaded afterwards.
	/// </summary>
	public void GenerateCharacter (Player player)
	{
		StartCoroutine (EnumGenerateCharacter (player));
	}

	public IEnumerator EnumGenerateCharacter (Player player)
	{
		yield return StartCoroutine (EnumGenerateCharacter (player, true));
	}

	/// <summary>
	/// Creates missing part renderers, then loads parts in part-list order, waiting for each
	/// ChangePart to finish. It then applies facial settings and the idle pose; WithUnload adds a
	/// delayed asset unload.
	/// </summary>
	public IEnumerator EnumGenerateCharacter (Player player, bool WithUnload)
	{
		profile = player;

		List<ItemSubcategory> partsList = Characters.FEMALE.getCharacterParts();

		foreach (ItemSubcategory part in partsList) {
			string partName = part.subcategoryName;

			if(!targetSmr.ContainsKey(partName)) {
				GameObject partObj = new GameObject();
				partObj.name = partName;
				partObj.transform.parent = this.transform;

				targetSmr.Add(partName, partObj.AddComponent<SkinnedMeshRenderer>());
			}
		}

		// Taken after the part objects exist, so their transforms are included; ChangePart matches
		// mesh bone names against this array.
		hips = this.transform.GetComponentsInChildren<Transform>();

		foreach (ItemSubcategory subcat in partsList) {
			string partName = subcat.subcategoryName;

			Item i = profile.wearingItemOfSubcategory (subcat);
			if (i != null && !Items.isNoneItem (i)) {
				// Example: item 42 with a conflict loads meta + "_b" and is keyed "42_b". A
				// rebuild with the same conflict skips the load, while one without it keys "42"
				// and reloads the base mesh.
				bool needToAlt = ItemConflicts.NeedToAlternative (i, profile);
				if (needToAlt) {
					if (!previousData.ContainsKey (partName) || !previousData [partName].Equals (i.itemId + "_b")) {
						yield return StartCoroutine(ChangePart (subcat.subcategoryName, i.meta + "_b", i.texMeta, i.colorMeta));
					}

					if (!previousData.ContainsKey (partName)) {
						previousData.Add (partName, i.itemId + "_b");
					} else {
						previousData [partName] = i.itemId + "_b";
					}
				} else {
					if (!previousData.ContainsKey (partName) || !previousData [partName].Equals (i.itemId + string.Empty)) {
						yield return StartCoroutine(ChangePart (subcat.subcategoryName, i.meta, i.texMeta, i.colorMeta));
					}

					if (!previousData.ContainsKey (partName)) {
						previousData.Add (partName, i.itemId + string.Empty);
					} else {
						previousData [partName] = i.itemId + string.Empty;
					}
				}
			} else {
				// No item or a none item: the key is the id, or empty when nothing is worn, and
				// the empty item makes ChangePart clear the renderer.
				string itemKey = (i != null ? i.itemId + string.Empty : string.Empty);
				if (!previousData.ContainsKey (partName) || !previousData [partName].Equals (itemKey)) {
					yield return StartCoroutine(ChangePart (subcat.subcategoryName, string.Empty, string.Empty, string.Empty));
				}

				if (!previousData.ContainsKey (partName)) {
					previousData.Add (partName, itemKey);
				} else {
					previousData [partName] = itemKey;
				}
			}
		}

		// Runs after all parts have loaded, since it colours the materials of the hair renderers
		// filled above.
		FacialStuff ();

		animation.playAutomatically = false;
		animation.wrapMode = WrapMode.Once;

		// Replaces the queue with a looping pose01 and crossfades to it at once.
		InsertAnimation ("pose01");

		if(WithUnload) {
			// Not yielded: the unload runs one second after the build, in its own coroutine.
			StartCoroutine(DelayedUnload());
		}
	}

	private IEnumerator DelayedUnload () {
		yield return new WaitForSeconds (1.0f);
		Resources.UnloadUnusedAssets ();
	}

	private void ChangeCharacter (Character character)
	{

	}

	public string CurrAnimationName() {
		return animationQueue.Count > 0 ? animationQueue[0].name : string.Empty;
	}

	/// <summary>
	/// Replaces the queue with a looping clip and plays it at once, without a crossfade, on each
	/// child with an Animation. A missing clip is loaded from Resources first.
	/// </summary>
	public void PlayAnimation (string a) {
		animationQueue.Clear ();
		QueueAnimation (a);

		foreach(Transform t in transform.GetComponentsInChildren<Transform>()) {
			if(t.GetComponent<Animation> () != null) {
				if( t.animation.GetClip(a) == null ) {
					AnimationClip clip = Resources.Load("CharacterAssets/Animation/" + a) as AnimationClip;
					t.animation.AddClip(clip, a);
				}
				t.animation.Play (a);
			}
		}
	}

	public void QueueAnimation (string a)
	{
		QueueAnimation (a, true);
	}

	public void QueueAnimation (string a, bool loop)
	{
		AnimationQueueItem item = new AnimationQueueItem ();
		item.name = a;
		item.isLoop = loop;
		animationQueue.Add (item);
	}

	public void InsertAnimation (string a)
	{
		InsertAnimation (a, true);
	}

	/// <summary>
	/// Unlike QueueAnimation, drops the queue and crossfades to the new clip immediately.
	/// </summary>
	public void InsertAnimation (string a, bool loop)
	{
		animationQueue.Clear ();
		QueueAnimation (a, loop);
		DequeueAnimation ();
	}

	/// <summary>
	/// Example: with [wave (not looping), pose01 (looping)], wave ends and is removed because
	/// another item follows; pose01 crossfades in and onAnimEnd("wave") fires, and pose01 then
	/// stays and replays. A lone non-looping item is removed, nothing new plays, and onAnimEnd
	/// still fires.
	/// </summary>
	void Update()
	{
		if(animationQueue.Count > 0 && !transform.GetComponentInChildren<Transform>().animation.isPlaying)
		{
			string a = animationQueue[0].name;
			if(animationQueue.Count > 1)
			{
				animationQueue.RemoveAt(0);
			}
			else if(!animationQueue[0].isLoop)
			{
				animationQueue.RemoveAt(0);
			}

			DequeueAnimation();

			if(onAnimEnd != null)
			{
				onAnimEnd(a);
			}
		}
	}

	/// <summary>
	/// Crossfades each animated child to the head clip, adding the clip from Resources when it is
	/// missing; an empty queue does nothing.
	/// </summary>
	void DequeueAnimation ()
	{
		foreach(Transform t in transform.GetComponentsInChildren<Transform>()) {
			if (t.GetComponent<Animation> () != null && animationQueue.Count > 0) {
				string tname = animationQueue[0].name;
				if( t.animation.GetClip( tname ) == null ) {
					AnimationClip clip = Resources.Load("CharacterAssets/Animation/" + tname) as AnimationClip;
					t.animation.AddClip(clip, tname);
				}
				t.animation.CrossFade (tname, 0.618f);
			}
		}
	}

	/// <summary>
	/// An empty item clears the part. Otherwise the first '|'-separated field names the mesh,
	/// loaded from Resources or else from a .dlc bundle. The loaded instance only supplies the
	/// mesh, materials and bone names, and a non-empty pTex replaces the first material's main
	/// texture.
	/// </summary>
	public IEnumerator ChangePart (string part, string item, string pTex, string pColor)
	{
		if (item.Equals (string.Empty)) {
			targetSmr[part].quality = SkinQuality.Bone4;
			targetSmr[part].sharedMesh = null;
			targetSmr[part].bones = null;
			targetSmr[part].sharedMaterials = new Material[0];

			yield break;
		}

		// already loaded (below)
		if(part.Equals("EYEBALL")
			|| part.Equals("ROUGE")
			|| part.Equals("LIPS")
			|| part.Equals("EYEBROWS")
			|| part.Equals("EYESHAPE")
			|| part.Equals("SKINCOLOR")) {
			yield break;
		}

		string[] meta = item.Split('|');

		GameObject partObject = null;

		// A "Null" mesh name loads nothing and leaves the renderer as it was; hair colour is still
		// applied below.
		if(!meta[0].Equals("Null")) {
			UnityEngine.Object newPart = Resources.Load ("CharacterAssets/Parts/" + part + "/" + meta [0]);

			if (newPart == null) {
				string filePath = (Application.persistentDataPath + "/"+ meta[0] + ".dlc");
				FileInfo fileInfo = new FileInfo(filePath);

				if (fileInfo != null && fileInfo.Exists) {
					WWW bundle = new WWW("file://" + filePath);
					yield return bundle;

					if(bundle.error!=null) {
						Log.Debug ("CM Fail to load the asset bundle for " + meta [0]);
					} else if (bundle.assetBundle != null) {
						Log.Debug ("CM Loaded " + meta [0] + " asset bundle successfully!");
						partObject = Instantiate (bundle.assetBundle.mainAsset as GameObject) as GameObject;
						bundle.assetBundle.Unload (false);	// false: meaning only unload the bundle. True will unload all instances as well.
					} else {
						Log.Debug ("CM The "+meta[0]+" asset bundle is null");
					}
					bundle.Dispose ();
				} else {
					Log.Warning("PATH FAIL:"+ meta [0]);
				}
			}
			else{
				partObject = Instantiate (newPart as GameObject) as GameObject;
			}
		}

		if (partObject != null) {
			SkinnedMeshRenderer smr = partObject.GetComponentInChildren<SkinnedMeshRenderer> ();
			Mesh tempMesh = smr.sharedMesh;
			Material[] tempMaterialArray = smr.materials;
			smr.castShadows = false;
			smr.receiveShadows = false;

			// Destroy takes effect at the end of the frame; the mesh, materials and bones are all
			// taken from smr before the texture load below can yield.
			Destroy (partObject);

			// For each source bone, takes the first hips transform with the same name. The list
			// must line up index for index with smr.bones, so every bone name needs a match here.
			List<Transform> bones = new List<Transform>();

			foreach (Transform trans in smr.bones) {
				if(hips==null) {
					Log.Debug("CM hips is null");
				}else if(hips.Length==0) {
					Log.Debug("CM hips count is 0");
				}
				foreach (Transform hip in hips) {
					if(hip==null) {
						Log.Debug("CM hip is null");
					}

					if(trans==null) {
						Log.Debug("CM bone is null");
					}

					if(hip.name.Equals(trans.name)) {
						bones.Add(hip);
						break;
					}
				}
			}

			// load special shaders: spaces, slashes and dashes are stripped from the shader name
			foreach (Material m in smr.materials) {
				// Example: "Custom/Toon-Lit" is looked up as Resources/Shaders/CustomToonLit; if
				// that is missing, Shader.Find resolves the original name.
				string shaderName = m.shader.name.Replace(" ", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty);

				Shader shader = Resources.Load("Shaders/" + shaderName) as Shader;
				if(shader!=null) {
					m.shader = shader;
				}
				else {

					m.shader = Shader.Find(m.shader.name);
				}
			}

			if(!pTex.Equals(string.Empty)) {
				Material[] mList = tempMaterialArray;

				// Texture lookup order: Resources under the part's tex folder, then a .png in
				// persistentDataPath named after pTex with spaces removed.
				Texture2D texture = (Texture2D)Resources.Load("CharacterAssets/Parts/" + part + "/tex/" + pTex);
				if(texture == null) {
					WWW loader = new WWW("file://" + Application.persistentDataPath + Path.DirectorySeparatorChar + pTex.Replace(" ", string.Empty) + ".png");
					yield return loader;

					if(loader.error!=null) {
						Log.Debug ("CM Fail to load the asset bundle");
					} else if(loader.texture!=null) {
						texture = loader.texture;
					}else {
						Log.Debug ("CM The "+part+" asset bundle is null "+pTex);
					}
					loader.Dispose ();
				}

				// Only the first material gets the texture; the bones, materials and mesh are then
				// swapped on the renderer together.
				mList[0].SetTexture("_MainTex", texture);

				targetSmr[part].bones = bones.ToArray();
				targetSmr[part].sharedMaterials = mList;
				targetSmr[part].sharedMesh = tempMesh;
			} else {
				targetSmr[part].bones = bones.ToArray();
				targetSmr[part].sharedMaterials = smr.materials;
				targetSmr[part].sharedMesh = tempMesh;
			}
		}

		// HAIRCOLOR meta is four '_'-separated values from 0 to 255; "255_128_0_255" gives
		// Color(1, 0.502, 0, 1).
		if (part.Equals ("FRONTHAIR") || part.Equals ("BACKHAIR")) {
			string colorStr = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("HAIRCOLOR")).meta;
			string[] rgba = colorStr.Split ('_');
			targetSmr [part].materials [0].color = new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, float.Parse (rgba [3]) / 255f);
		}
	}

	/// <summary>
	/// Applies settings that come from item meta rather than meshes: hair colour, eyeball texture,
	/// skin colour, lip, brow and eye-shape morphs, and head materials matched by name. Setting
	/// hair colour here also covers rebuilds that skip the hair's ChangePart while HAIRCOLOR
	/// changed.
	/// </summary>
	private void FacialStuff () {
		string boneName = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head";

		Transform Head = transform.Find (boneName);
		Transform HeadPart = Head.Find ("head");

		string colorStr = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("HAIRCOLOR")).meta;
		string[] rgba = colorStr.Split ('_');
		Color c = new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, float.Parse (rgba [3]) / 255f);

		// A none hair item leaves its part with no material to colour.
		if (targetSmr ["FRONTHAIR"].materials.Length > 0) targetSmr ["FRONTHAIR"].materials [0].color = c;
		if (targetSmr ["BACKHAIR"].materials.Length > 0) targetSmr ["BACKHAIR"].materials [0].color = c;

		string eyeballMeta = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYEBALL")).meta;
		Texture2D eyeTex = (Texture2D) Resources.Load ("CharacterAssets/Parts/EYEBALL/" + eyeballMeta);

		MeshRenderer mr = Head.Find ("DM_Leyeball/eyeballL").GetComponent<MeshRenderer> ();

		Material m = mr.materials [0];
		m.SetTexture ("_MainTex", eyeTex);
		mr.materials = new Material[]{ m };

		mr = Head.Find ("DM_Reyeball/eyeballR").GetComponent<MeshRenderer> ();
		m = mr.materials [0];
		m.SetTexture ("_MainTex", eyeTex);
		mr.materials = new Material[]{ m };

		SkinnedMeshRenderer bodySmr = transform.Find ("body").GetComponent<SkinnedMeshRenderer> ();
		m = bodySmr.materials [0];
		colorStr = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("SKINCOLOR")).meta;
		rgba = colorStr.Split ('_');
		m.SetColor ("_Color", new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, float.Parse (rgba [3]) / 255f));

		MegaMorph mm = HeadPart.GetComponent<MegaMorph> ();

		string morphMeta = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("LIPS")).meta;
		rgba = morphMeta.Split ('_');
		// Reads four '_'-separated fractions with the invariant culture and multiplies them by
		// 100: "0.5_0_0.2_1" sets head_lip_01 to head_lip_04 to 50, 0, 20 and 100, and i < 10
		// zero-pads the number. Brows use seven values, and eye shape uses eight mapped onto the
		// names below.
		for (int i = 1; i <= 4; i++) { mm.GetChannel ("head_lip_" + (i < 10 ? "0" + i : string.Empty + i)).SetTarget (float.Parse (rgba [i - 1], CultureInfo.InvariantCulture) * 100f, 10000f); }

		morphMeta = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYEBROWS")).meta;
		rgba = morphMeta.Split ('_');
		for (int i = 1; i <= 7; i++) { mm.GetChannel ("head_brow" + (i < 10 ? "0" + i : string.Empty + i)).SetTarget (float.Parse (rgba [i - 1], CultureInfo.InvariantCulture) * 100f, 10000f); }

		morphMeta = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYESHAPE")).meta;
		rgba = morphMeta.Split ('_');
		string[] target = new string[]{"head_eye01", "head_eye02", "head_eye03", "head_eye05", "head_eye06", "head_eye07", "head_eye01_0", "head_eye02_0"};
		for (int i = 1; i <= 8; i++) { mm.GetChannel (target [i - 1]).SetTarget (float.Parse (rgba [i - 1], CultureInfo.InvariantCulture) * 99.9f, 10000f); }

		mr = HeadPart.GetComponent<MeshRenderer> ();
		Material[] newMaterial = new Material[mr.materials.Length];

		//identify which are the rouge materials, replace it and apply new materials
		for (int i = 0; i < newMaterial.Length; i++) {
			// An all-zero ROUGE meta forces alpha 0; otherwise alpha comes from
			// profile.RougeAlpha, not from the meta's fourth value.
			if (mr.materials [i].name.Contains ("face_red_mat")) {
				string rouge = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("ROUGE")).meta;
				rgba = rouge.Split ('_');
				mr.materials [i].SetColor ("_Color", new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, (rouge.Equals ("0_0_0_0") ? 0 : profile.RougeAlpha) / 255f));
			}
			else if (mr.materials [i].name.Contains ("lips_mat")) {
				string lipsmat = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("LIPSCOLOR")).meta;
				rgba = lipsmat.Split ('_');
				mr.materials [i].SetColor ("_Color", new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, float.Parse (rgba [3]) / 255f));
			}
			else if (mr.materials [i].name.Contains ("eyeshadow_mat")) {
				// eyeshape part texture meta
				string eyeshapeTex = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYESHAPE")).texMeta;

				mr.materials [i].mainTexture = Resources.Load ("CharacterAssets/Parts/" + "EYESHAPE" + "/tex/" + eyeshapeTex) as Texture2D;

				// eyeshape color meta
				string eyeshapemat = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYESHAPECOLOR")).meta;
				rgba = eyeshapemat.Split ('_');
				mr.materials [i].SetColor ("_Color", new Color (float.Parse (rgba [0]) / 255f, float.Parse (rgba [1]) / 255f, float.Parse (rgba [2]) / 255f, profile.EyeShadowAlpha / 255f));
			}
			else if (mr.materials [i].name.Contains ("eyelash_mat")) {
				string eyelashmat = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("EYESHAPE")).colorMeta;

				mr.materials [i].mainTexture = Resources.Load ("CharacterAssets/Parts/" + "EYESHAPE" + "/tex/" + eyelashmat) as Texture2D;
			}
			else if (mr.materials [i].name.Contains ("head_uv_col")) {
				string skincol = profile.wearingItemOfSubcategory (ItemSubcategories.getSubcategory ("SKINCOLOR")).texMeta;
				mr.materials [i].SetTexture ("_MainTex", Resources.Load ("CharacterAssets/Parts/" + "SKINCOLOR" + "/tex/" + skincol) as Texture2D);
			}
			newMaterial [i] = mr.materials [i];
		}

		mr.materials = newMaterial;
	}

	/// <summary>
	/// Ids outside both groups fall back to pose01.
	/// </summary>
	public string GetClosetAnimationString(ItemSubcategory subcat) {
		switch(subcat.subcategoryid) {
			case 9:
			case 10:
			case 11:
			case 15:
				return "closet_upper";

			case 13:
			case 16:
			case 22:
			case 26:
			case 27:
				return "closet_lower";

			default:
				return "pose01";
		}
	}

	public void ResetPRS() {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Copies local values, so the character matches the reference only when both share a parent
	/// space.
	/// </summary>
	public void SetPRSbyReference(GameObject reference) {
		transform.localPosition = reference.transform.localPosition;
		transform.localRotation = reference.transform.localRotation;
		transform.localScale = reference.transform.localScale;
	}

	/// <summary>
	/// Parented and zeroed so the shadow sits at the character's origin and follows it.
	/// </summary>
	public void InsertShadow () {
		GameObject shadowPlane = (GameObject)Instantiate(Resources.Load("shadow_plane"));
		shadowPlane.transform.parent = this.transform;
		shadowPlane.transform.localPosition = Vector3.zero;
		shadowPlane.transform.localRotation = Quaternion.identity;
		shadowPlane.transform.localScale = Vector3.one;
	}
}
