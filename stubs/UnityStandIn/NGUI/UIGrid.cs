// Stand-in for NGUI's UIGrid: lays out its active children in cells of cellWidth x cellHeight in a
// row (Horizontal) or column (Vertical), by name when sorted; repositionNow does it on the next Update.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
                children.Add(child);
        }
        if (sorted)
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < children.Count; i++)
        {
            float z = children[i].localPosition.z;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * i, 0f, z)
                : new Vector3(0f, -cellHeight * i, z);
        }
    }
}
