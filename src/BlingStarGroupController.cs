using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps NumOfStars twinkling stars alive: each finished scale tween destroys its own star and
/// spawns a replacement.
/// </summary>
public class BlingStarGroupController : MonoBehaviour {
	
	public GameObject BlingStarGroup;
	public Vector2 startPosition;
	public Vector2 endPosition;
	public float startDuration;
	public float endDuration;
	public float startDelay;
	public float endDelay;
	public int NumOfStars;
	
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
		
		GameObject go = Instantiate(Resources.Load ("Prefab/BlingStar")) as GameObject;
	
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
			
			// Random.Range accepts reversed bounds, so this picks a start scale between half and
			// full width.
			float fromX = UnityEngine.Random.Range(x,(float)(x*0.5));
			// Keeps the prefab's aspect ratio: with x 2 and y 1, fromX 1.5 gives fromY 0.75.
			float fromY = fromX / (x/y);
			    
			tScale.from = new Vector3(fromX,fromY,1);

			//Set position
			float posX = UnityEngine.Random.Range(startPosition.x,endPosition.x);
			float posY = UnityEngine.Random.Range(startPosition.y,endPosition.y);
			    
			
			go.transform.parent = BlingStarGroup.transform;
			go.transform.localPosition = new Vector3(posX,posY,0);	
			go.transform.localEulerAngles = new Vector3(0,0,0);
			
			// Scale is reset to 1 after parenting, and the tween then runs from the random start
			// scale.
			go.transform.localScale = new Vector3(1,1,1);
			
		}
		
		return go;
	}
	
	void OnBlingStarScaleFinished(TweenScale finished){
		// Callbacks run on the main thread; the lock only serialises this swap.
		lock(blingStarTicket){
			if(blingStarQueue.Count > 0){
				GameObject bS = finished.gameObject;
				// Removes the star whose tween finished, so the count stays at NumOfStars.
				Destroy(bS);
				blingStarQueue.Remove(bS);
			}
			
			GameObject bStar = CreateBlingStar();
			blingStarQueue.Add(bStar);
		}
	}
}
