/*
 * Loads item models onto a doll and saves screen captures as PNG icons. Start runs one of two
 * coroutines: one saves the current screen to gFileName, and the other goes through a
 * subcategory's items. For each item it puts the model under the "whitedoll" object, sets a
 * texture or a fixed colour, and saves the lower-left 512x512 pixels. Each coroutine waits for the
 * end of the frame before reading pixels, so the capture shows the finished frame. getDimensions
 * is a separate static helper that fits a rectangle to the screen against a 1.5 height-to-width
 * ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ZItemCapture : MonoBehaviour
{
        private void Start()
        {
            // The single-capture path never looks up whitedoll, because only the batch loop
            // attaches models to it.
            if (this.singleCap)
            {
                StartCoroutine(this.SingleCapture());
                return;
            }
            this.whitedoll = GameObject.Find("whitedoll");
            StartCoroutine(this.Capture());
        }
        public IEnumerator SingleCapture()
        {
            yield return new WaitForEndOfFrame();
            string fileName = this.gFileName;
            Log.Debug("filename?" + fileName);
            Texture2D tex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
            // ReadPixels copies from the current render target, starting at the screen's
            // lower-left corner, so the screen must be at least 512 pixels in each direction to
            // fill the texture.
            tex.ReadPixels(new Rect(0f, 0f, 512f, 512f), 0, 0);
            tex.Apply();
            byte[] imageBytes = tex.EncodeToPNG();
            // The relative path is resolved against the process working directory.
            File.WriteAllBytes(fileName + ".png", imageBytes);
            yield break;
        }

        public IEnumerator Capture()
        {
            yield return new WaitForEndOfFrame();
            List<Item> targetItems = Items.getItemsFromSubcategory(this.subcat);
            for (int i = 0; i < targetItems.Count; i++)
            {
                if (!Items.isNoneItem(targetItems[i]))
                {
                    if (this.target != null)
                    {
                        // The previous model is destroyed, and the code waits one frame before
                        // loading the next, so the old model is gone from the captured image.
                        UnityEngine.Object.Destroy(this.target);
                        this.target = null;
                    }
                    yield return new WaitForEndOfFrame();
                    // If no asset exists at this path, Load returns null and the item gets no
                    // icon.
                    UnityEngine.Object original = Resources.Load(string.Concat(new string[]
                    {
                        "CharacterAssets/Parts/",
                        ItemSubcategories.getSubcategory(this.subcat).subcategoryName,
                        "/",
                        targetItems[i].meta
                    }));
                    if (original != null)
                    {
                        this.target = (UnityEngine.Object.Instantiate(original) as GameObject);
                        this.target.transform.parent = this.whitedoll.transform;
                        // Stopping the animation keeps the model still while it is captured.
                        this.target.animation.Stop();
                        yield return new WaitForEndOfFrame();
                        SkinnedMeshRenderer smr = this.target.GetComponentInChildren<SkinnedMeshRenderer>();
                        Material[] mList = smr.sharedMaterials;
                        // Subcategories 1 and 2 get a fixed tint; every other subcategory gets a
                        // texture named by the item's texMeta.
                        if (this.subcat != 2 && this.subcat != 1)
                        {
                            Texture2D texture = (Texture2D)Resources.Load("CharacterAssets/Parts/" + ItemSubcategories.getSubcategory(this.subcat).subcategoryName + "/tex/" + targetItems[i].texMeta);
                            mList[0].SetTexture("_MainTex", texture);
                        }
                        else
                        {
                            mList[0].color = new Color(0.8509804f, 0.84313726f, 0.3254902f, 1f);
                        }
                        smr.sharedMaterials = mList;
                        yield return new WaitForEndOfFrame();
                        string fileName = targetItems[i].itemId + "_icon";
                        Log.Debug("filename?" + fileName);
                        Texture2D tex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
                        tex.ReadPixels(new Rect(0f, 0f, 512f, 512f), 0, 0);
                        tex.Apply();
                        byte[] imageBytes = tex.EncodeToPNG();
                        File.WriteAllBytes(fileName + ".png", imageBytes);
                        // Destroying the texture on each pass stops one texture per item from
                        // building up in memory.
                        UnityEngine.Object.Destroy(tex);
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Returns x as the top offset, y as the width, z as the height and w as the left offset.
        /// Example: on a 1000x2000 screen the aspect ratio is 2, so with proportions 0.5 and zero
        /// offsets, y = 500, z = 2000*0.5*0.75 = 750, w = 500-250 = 250 and x = 1000-375 = 625.
        /// </summary>
        public static Vector4 getDimensions(float proportionX, float proportionY, float offsetX, float offsetY)
        {
            Vector4 result = Vector4.zero;
            float aspectRatio = Screen.height * 1f / Screen.width;
            result.y = Screen.width * proportionX * Mathf.Min(1f, aspectRatio / 1.5f);
            result.z = Screen.height * proportionY * Mathf.Min(1f, 1.5f / aspectRatio);
            Log.Debug(string.Concat(new object[]
            {
                "final dimension: ",
                result.y,
                ",",
                result.z
            }));
            // The offset is scaled by the full screen width, unless the width was shrunk for a
            // short screen; then it uses the same reduced scale. Screen.width / 2 is integer
            // division.
            result.w = Screen.width / 2 - result.y / 2f + offsetX * Screen.width;
            if (aspectRatio < 1.5f)
            {
                result.w = Screen.width / 2 - result.y / 2f + offsetX * (Screen.width * aspectRatio / 1.5f);
            }
            result.x = Screen.height / 2 - result.z / 2f + offsetY * Screen.height;
            if (aspectRatio > 1.5f)
            {
                result.x = Screen.height / 2 - result.z / 2f + offsetY * (Screen.height * 1.5f / aspectRatio);
            }
            Log.Debug(string.Concat(new object[]
            {
                "final offset: ",
                result.w,
                ",",
                result.x
            }));
            return result;
        }

        public GameObject whitedoll;

        private GameObject target;

        public string gFileName;

        private bool singleCap;

        private int subcat = 25;
}
