/*
 * Shows a label with the given text, then fades it: from Start, Move runs every 0.018 s, lowering
 * alpha by 0.0075 and y by 0.1 until alpha reaches 0 and the object is destroyed.
 */
using UnityEngine;

public class IncrementLabel : MonoBehaviour {

    private UILabel self;
    private Vector3 pos;

    public string text = "+1";
	
	// Use this for initialization
	void Start () {
        self = transform.GetComponent<UILabel>();
        self.text = text;
        InvokeRepeating("Move", 0.0f, 0.018f);
	}

    private void Move()
    {
        self.alpha -= 0.0075f;
        if(self.alpha <= 0)
        {
            Destroy(transform.gameObject);
            return;
        }

        pos = transform.localPosition;
        pos.y -= 0.1f;
        transform.localPosition = pos;

    }
}
