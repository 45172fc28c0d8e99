using UnityEngine;
using System.Collections;

/// <summary>
/// Scatters a fixed number of twinkling stars over the FlashArea, replacing each star whose
/// scale tween finishes.
/// </summary>
public class MiniGameDropCoinBlingStarGroupController : MonoBehaviour {
	
	public GameObject FlashArea;
	public GameObject BlingStarGroup;
	
	public float startDuration;
	public float endDuration;
	public float startDelay;
	public float endDelay;
	public int NumOfStars;
	
	ArrayList blingStarQueue = new ArrayList();
	
	object blingStarTicket = new object();

	void Start () {
		
		//Controll the star appearing num
		for(int i = 0; i < NumOfStars; i ++){
			
			//create bling star
			GameObject bS = CreateBlingStar();
			blingStarQueue.Add(bS);
			
		}
		
	}
	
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
			
			float fromX = UnityEngine.Random.Range(x,(float)(x*0.5));
			// Keeps the prefab's aspect ratio: x 2, y 1 and fromX 1.2 give fromY 0.6.
			float fromY = fromX / (x/y);
			    
			tScale.from = new Vector3(fromX,fromY,1);
			
			//Set position
			float flashAreaWidth = FlashArea.transform.localScale.x;
			float flashAreaHeight = FlashArea.transform.localScale.y;
			
			// Covers the full FlashArea, treating its scale as width and height around its
			// position: 200 by 100 at the origin gives x -100 to 100, y 50 to -50.
			Vector2 startPos = new Vector2((float)(FlashArea.transform.localPosition.x - flashAreaWidth*0.5),(float)(FlashArea.transform.localPosition.y + flashAreaHeight*0.5));
			Vector2 endPos = new Vector2((float)(FlashArea.transform.localPosition.x + flashAreaWidth*0.5),(float)(FlashArea.transform.localPosition.y - flashAreaHeight*0.5));
			
			float posX = UnityEngine.Random.Range(startPos.x,endPos.x);
	    	float posY = UnityEngine.Random.Range(startPos.y,endPos.y);
			
			go.transform.parent = BlingStarGroup.transform;
			go.transform.localPosition = new Vector3(posX,posY,0);	
			go.transform.localEulerAngles = new Vector3(0,0,0);
			
			go.transform.localScale = new Vector3(1,1,1);
		}
			
		return go;

	}
	
	void OnBlingStarScaleFinished(TweenScale finished){
		
		lock(blingStarTicket){
			
			if(blingStarQueue.Count > 0){
				GameObject bS = finished.gameObject;
				// Destroys the finished star and adds a replacement so the count stays fixed.
				Destroy(bS);
				blingStarQueue.Remove(bS);
			}
			
			GameObject bStar = CreateBlingStar();
			blingStarQueue.Add(bStar);
		}
	}
}
