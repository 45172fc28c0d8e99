// Stand-in for NGUI's SpringPanel: eases the object's local position to a target on the stand-in
// clock (a strength x deltaTime share of the way each frame), snaps when close, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 pos = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp(strength * PlayerLoop.DeltaTime, 0f, 1f));
        float dx = pos.x - target.x, dy = pos.y - target.y, dz = pos.z - target.z;
        if (dx * dx + dy * dy + dz * dz < 0.0001f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }
}
