/*
 * Shows one owned item as a color swatch: Start tints the foreground from the item's meta, and a
 * click makes the main player wear the item and rebuilds the character.
 */
using System;
using UnityEngine;

public class HairColorItem : MonoBehaviour {

    public Item item;

    public GameObject tick;

    public int sortOrder;

    public UISprite foreground;

    // Use this for initialization
    public void Start()
    {
    
        if(item != null)
        {
            // meta holds four 0–255 channels joined by underscores, e.g. "255_128_0_255" gives (1,
            // 0.502, 0, 1).
            string[] rgba = item.meta.Split('_');
            foreground.color = new Color(float.Parse(rgba[0]) / 255, float.Parse(rgba[1]) / 255, float.Parse(rgba[2]) / 255, float.Parse(rgba[3]) / 255);
            Destroy(transform.GetComponent<UIPanel>());
        
        }
    
    }

    public void ClickItem()
    {
    
        GameObject character = GameObject.Find("FEMALE");
        Globals.mainPlayer.wearItem(item);
        character.GetComponent<CharacterManager>().GenerateCharacter(Globals.mainPlayer);
    
    }

  
}
