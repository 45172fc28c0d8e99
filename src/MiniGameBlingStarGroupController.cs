/*
 * Runs two separate pools of NumOfStars twinkling stars, one over the cloth-match button and one
 * over the drop-coin button. Each star's TweenScale names a pool-specific callback on this object.
 * When its tween ends, only that pool destroys the star and creates a replacement in the same
 * region. Each pool has its own list and its own lock object. Duration and delay are re-rolled for
 * each star within the start/end ranges.
 */
using UnityEngine;
using System.Collections;

public class MiniGameBlingStarGroupController : MonoBehaviour {
	
	public GameObject BlingStarGroup;
	
	public GameObject clothMathButton;
	public UISprite clothMathButtonSprite;
	public GameObject dropCoinButton;
	public UISprite dropCoinButtonSprite;
	
	public float startDuration;
	public float endDuration;
	public float startDelay;
	public float endDelay;
	
	public int NumOfStars;
	
	/// <summary>
	/// Both lists only feed the Count check and the add/remove bookkeeping in the matching
	/// callback.
	/// </summary>
	ArrayList blingStarDropCoinQueue = new ArrayList();
	ArrayList blingStarClothMathQueue = new ArrayList();
	
	object blingStarDropCoinTicket = new object();
	object blingStarClothMatchTicket = new object();

	void Start () {
		
		//Controll the star appearing num
		for(int i = 0; i < NumOfStars; i ++){
			
			//create bling star
			GameObject bS = CreateClothMathBlingStar();
			blingStarClothMathQueue.Add(bS);
		}
		
		for(int i = 0; i < NumOfStars; i ++){
			
			//create bling star
			GameObject bS = CreateDropCoinBlingStar();
			blingStarDropCoinQueue.Add(bS);
		}
	}
	
	void Update () {

	}
	
	GameObject CreateDropCoinBlingStar(){
		
		GameObject go = Instantiate(Resources.Load("Prefab/BlingStar")) as GameObject;
	
		if(go != null){
			
			TweenScale tScale = go.GetComponent<TweenScale>();
			
			//Set Tween Event
			tScale.eventReceiver = gameObject;
			// This callback name sends the finished tween to the drop-coin handler, so its
			// replacement is placed over the drop-coin button again.
			tScale.callWhenFinished = "OnBlingStarScaleFinishedDropCoin";
		
			//Set TWeenTime
			tScale.duration = UnityEngine.Random.Range(startDuration,endDuration);
			tScale.delay = UnityEngine.Random.Range(startDelay,endDelay);
			
			//Set Scale for animation
			float x = go.transform.localScale.x;
			float y = go.transform.localScale.y;
			
			float fromX = UnityEngine.Random.Range(x,(float)(x*0.5));
			// Keeps the prefab's x:y ratio for the starting scale; for example, prefab scale (2,
			// 1) with fromX = 1.2 gives fromY = 0.6.
			float fromY = fromX / (x/y);
			    
			tScale.from = new Vector3(fromX,fromY,1);

			//Set position
			float dropCoinButtonSpriteX =dropCoinButtonSprite.transform.localScale.x;
			float dropCoinButtonSpriteY =dropCoinButtonSprite.transform.localScale.y;
			
			// x spans half the sprite scale on each side; y runs from a quarter above the centre
			// to half below it. A button at (0, 0) with sprite scale (100, 80) gives x in [-50,
			// 50] and y in [-40, 20].
			Vector2 startPos = new Vector2((float)(dropCoinButton.transform.localPosition.x - dropCoinButtonSpriteX * 0.5),(float)(dropCoinButton.transform.localPosition.y + dropCoinButtonSpriteY*0.25));
			Vector2 endPos = new Vector2((float)(dropCoinButton.transform.localPosition.x + dropCoinButtonSpriteX* 0.5), (float)(dropCoinButton.transform.localPosition.y - dropCoinButtonSpriteY*0.5));
			
			float posX = UnityEngine.Random.Range(startPos.x,endPos.x);
	    	float posY = UnityEngine.Random.Range(startPos.y,endPos.y);
			
			go.transform.parent = BlingStarGroup.transform;
			go.transform.localPosition = new Vector3(posX,posY,0);	
			go.transform.localEulerAngles = new Vector3(0,0,0);
			
			go.transform.localScale = new Vector3(1,1,1);
		}
		
		return go;
	}
	
	GameObject CreateClothMathBlingStar(){
		
		GameObject go = Instantiate(Resources.Load("Prefab/BlingStar")) as GameObject;
	
		if(go != null){
			
			TweenScale tScale = go.GetComponent<TweenScale>();
			
			//Set Tween Event
			tScale.eventReceiver = gameObject;
			tScale.callWhenFinished = "OnBlingStarScaleFinishedClothMath";
		
			//Set TWeenTime
			tScale.duration = UnityEngine.Random.Range(startDuration,endDuration);
			tScale.delay = UnityEngine.Random.Range(startDelay,endDelay);
			
			//Set position
			float clothMathButtonSpriteX = clothMathButtonSprite.transform.localScale.x;
			float clothMathButtonSpriteY = clothMathButtonSprite.transform.localScale.y;
			
			Vector2 startPos = new Vector2((float)(clothMathButton.transform.localPosition.x - clothMathButtonSpriteX * 0.5),(float)(clothMathButton.transform.localPosition.y + clothMathButtonSpriteY*0.25));
			Vector2 endPos = new Vector2((float)(clothMathButton.transform.localPosition.x + clothMathButtonSpriteX* 0.5), (float)(clothMathButton.transform.localPosition.y - clothMathButtonSpriteY*0.5));
			
			float posX = UnityEngine.Random.Range(startPos.x,endPos.x);
			float posY = UnityEngine.Random.Range(startPos.y,endPos.y);
			
			go.transform.parent = BlingStarGroup.transform;
			go.transform.localPosition = new Vector3(posX,posY,0);		
			go.transform.localEulerAngles = new Vector3(0,0,0);
			
			go.transform.localScale = new Vector3(1,1,1);
		}
	
		return go;
	}
	
	void OnBlingStarScaleFinishedClothMath(TweenScale finished){
		
		lock(blingStarClothMatchTicket){
			
			// With an empty list, the finished star is not destroyed, yet a replacement is still
			// created and added.
			if(blingStarClothMathQueue.Count > 0){
				GameObject bS = finished.gameObject;
				// Removes the star whose tween finished, so the pool size stays at NumOfStars.
				Destroy(bS);
				blingStarClothMathQueue.Remove(bS);
			}
			
			GameObject bStar = CreateClothMathBlingStar();
			blingStarClothMathQueue.Add(bStar);
		}
	}
	
	void OnBlingStarScaleFinishedDropCoin(TweenScale finished){
		
		lock(blingStarDropCoinTicket){
			
			if(blingStarDropCoinQueue.Count > 0){
				GameObject bS = finished.gameObject;
				// Removes the star whose tween finished, so the pool size stays at NumOfStars.
				Destroy(bS);
				blingStarDropCoinQueue.Remove(bS);
			}
			
			GameObject bStar = CreateDropCoinBlingStar();
			blingStarDropCoinQueue.Add(bStar);
		}
	}
}
