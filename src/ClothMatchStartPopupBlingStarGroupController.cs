/*
 * Keeps NumOfStars twinkling stars over popupDateBar. Start creates them, and when a star's
 * TweenScale ends it calls OnBlingStarScaleFinished on this object, which destroys that star and
 * creates a replacement at a new random spot. Duration, delay, starting scale and position are
 * re-rolled for every new star.
 */
using UnityEngine;
using System.Collections;

public class ClothMatchStartPopupBlingStarGroupController : MonoBehaviour {
	
	public GameObject BlingStarGroup;
	public GameObject popupDateBar;
	public float startDuration;
	public float endDuration;
	public float startDelay;
	public float endDelay;
	
	public int NumOfStars;
	
	/// <summary>
	/// Only its Count is checked; entries are added when a star is created and removed when one is
	/// destroyed.
	/// </summary>
	ArrayList blingStarQueue = new ArrayList();
	
	object blingStarTicket = new object();

	// Use this for initialization
	void Start () {
		
		//Controll the star appearing num
		for(int i = 0; i < NumOfStars; i ++){
			
			//create bling star
			GameObject bS = CreateBlingStar();
			blingStarQueue.Add(bS);
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	GameObject CreateBlingStar(){
		
		GameObject go = Instantiate(Resources.Load("Prefab/BlingStar")) as GameObject;
	
		if(go != null){
			TweenScale tScale = go.GetComponent<TweenScale>();
			
			//Set Tween Event
			tScale.eventReceiver = gameObject;
			tScale.callWhenFinished = "OnBlingStarScaleFinished";
		
			//Set TWeenTime
			tScale.duration = UnityEngine.Random.Range(startDuration,endDuration);
			tScale.delay = UnityEngine.Random.Range(startDelay,endDelay);
			
			//Set Scale for animation
			float x = go.transform.localScale.x;
			float y = go.transform.localScale.y;
			
			// fromY keeps the prefab's x:y ratio: a prefab scale of (2, 1) with fromX = 1.5 gives
			// fromY = 1.5 / 2 = 0.75.
			float fromX = UnityEngine.Random.Range(x,(float)(x*0.5));
			float fromY = fromX / (x/y);
			    
			tScale.from = new Vector3(fromX,fromY,1);

			//Set position
			float popX = popupDateBar.transform.localScale.x;
			float popY = popupDateBar.transform.localScale.y;
			// Stars land within ±40% of the bar's x scale and ±20% of its y scale around its local
			// position; a bar at (0, 100) with scale (200, 50) gives x in [-80, 80] and y in [90,
			// 110].
			float posX = UnityEngine.Random.Range((float)(popupDateBar.transform.localPosition.x-popX*0.4),(float)(popupDateBar.transform.localPosition.x+popX*0.4));
			float posY = UnityEngine.Random.Range((float)(popupDateBar.transform.localPosition.y+popY*0.2),(float)(popupDateBar.transform.localPosition.y-popY*0.2));
			
			go.transform.parent = BlingStarGroup.transform;
			go.transform.localPosition = new Vector3(posX,posY,0);		
			go.transform.localEulerAngles = new Vector3(0,0,0);
			
			go.transform.localScale = new Vector3(1,1,1);
		}
	
		return go;
	}
	
	void OnBlingStarScaleFinished(TweenScale finished){
		lock(blingStarTicket){
			// If the list is empty, the finished star is left in place, but a new one is still
			// created and added.
			if(blingStarQueue.Count > 0){
				GameObject bS = finished.gameObject;
				// Destroys the finished star and adds a new one, keeping the count fixed.
				Destroy(bS);
				blingStarQueue.Remove(bS);
			}
			
			GameObject bStar = CreateBlingStar();
			blingStarQueue.Add(bStar);
		}
	}
}
