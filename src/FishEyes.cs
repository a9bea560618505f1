/*
 * Drives a horizontal carousel of ten recycled image slots over a sprite list. SetUp builds the
 * slots, and FinishSetup records the center index so Update plays the flip sound only when it
 * later changes. Pointer handlers move offset while dragging or posTar on a tap. UpdateDrag eases
 * offset and rotates slots between the list ends, and Update scales slots with a cosine falloff.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FishEyeObject
{
	public GameObject go;
	public Image icon;
	public int index;
}

public class FishEyes : MonoBehaviour
{
	private List<Sprite> sprites;
	private int Amount; 

	private List<FishEyeObject> gameObjects = new List<FishEyeObject>();
	private int SpriteAmount; 

	private int lastIndex;

	
	static GameObject FishEyeImagePrefab = null;
	public void FinishSetup(){
		lastIndex = GetCenterIndex();
	}
	public void SetUp(List<Sprite> _sprites){
		Amount = 10;
		SpriteAmount = _sprites.Count; 
		if(FishEyeImagePrefab == null){
			FishEyeImagePrefab = Resources.Load<GameObject>("Prefabs/FishEyeImage");
		}
		Rect r = GetComponent<RectTransform>().rect;
		// The rect size is passed in as a world point; its screen x becomes the pixel scale that
		// OnDrag divides by.
		width  = Camera.main.WorldToScreenPoint(r.size).x;
		for(int i=0; i<Amount; i++){
			FishEyeObject node = new FishEyeObject();
			node.go = GameObject.Instantiate<GameObject>(FishEyeImagePrefab);
			node.go.SetActive(false);
			node.go.transform.SetParent(transform);
			node.go.transform.localPosition = Vector3.zero;
			node.icon = node.go.transform.FindChild("Icon").GetComponent<Image>();
			gameObjects.Add(node);
		}
		sprites = _sprites;
		for(int i=0; i<Amount && SpriteAmount > 0; i++){
			// Slots start centered on sprite 0: slot i shows index i - 5 wrapped, so with three
			// sprites slot 0 gets 1 and slot 5 gets 0.
			gameObjects[i].index = Wrap(i-(Amount/2))%SpriteAmount;
			gameObjects[i].icon.sprite = sprites[gameObjects[i].index];
		}
		Update();
		for(int i=0; i<Amount; i++){
			gameObjects[i].go.SetActive(true);
		}
	}

	/// <summary>
	/// Brings n into the range 0 to SpriteAmount - 1 in whole steps, so -5 with three sprites
	/// becomes 1. SpriteAmount must be positive.
	/// </summary>
	int Wrap(int n){
		while(n < 0){
			n+= SpriteAmount;
		}
		while(n >= SpriteAmount){
			n -= SpriteAmount;
		}
		return n;
	}

	float spread = 2.7f;
	float width = 1.0f;

	private float posCur;
	private float posTar;

	private float offset;

	void Update ()
	{
		if(!NewCityStore.IsVisible()) return;
		if(gameObjects.Count==0)return;
		if(sprites==null || sprites.Count==0)return;
		if(lastIndex != GetCenterIndex()){
			
			SoundManager.Play(SoundManager.Instance.ClipPaperFlip);
			lastIndex = GetCenterIndex();
		}
		UpdateDrag();
		for(int i=0; i<gameObjects.Count; i++){
			FishEyeObject node = gameObjects[i];
			// With offset 0, slot 5 sits at x = 0 at full scale. Slot 6 is at 2.7 and scales to
			// cos(1.08) ≈ 0.47. Slots 3 and 7 hit the 0.3 floor.
			float x = (i-Amount/2+offset)*spread;
			float val = Mathf.Cos(x*0.4f)*1.0f;
			val = Mathf.Max(0.3f, val);

			float yOffset = val-1.1f;
			yOffset = 0;
			node.go.transform.localPosition = new Vector3(x, yOffset, 0);
			node.go.transform.localScale = new Vector3(val, val,1);

		}
	}

	private float dragAmount = 5;
	private bool drag = false;
	public void UpdateDrag(){
		if(sprites.Count==0) return;
		// Outside a drag, offset moves toward posTar at 5 units per second, and posCur tracks its
		// progress. Once they meet, offset eases toward -1, 0 or +1, depending on the ±0.5
		// thresholds.
		if(!drag){
			if(posCur < posTar){
				float cTime = Time.deltaTime*dragAmount;
				offset += cTime;
				posCur += cTime;
				posCur = Mathf.Min(posCur, posTar);
			}else if(posCur > posTar){
				float cTime = Time.deltaTime*dragAmount;
				offset -= cTime;
				posCur -= cTime;
				posCur = Mathf.Max(posCur, posTar);
			}else{
				float npos = 0;
				if(offset < -0.5f){
					npos = -1;
				}
				if(offset > 0.5f){
					npos = +1;
				}
				offset = Mathf.Lerp(offset, npos, Time.deltaTime*5.0f);
			}
		}
		// The leftmost slot moves to the right end with the next sprite and offset gains 1, so
		// every other slot keeps its x: offset -1.2 becomes -0.2.
		while(offset < -1){
			offset ++;
			FishEyeObject node = gameObjects[0];
			gameObjects.RemoveAt(0);
			node.index = GetNext();
			node.icon.sprite = sprites[node.index];
			gameObjects.Add(node);
		}
		while(offset > 1){
			offset --;
			FishEyeObject node = gameObjects[gameObjects.Count-1];
			gameObjects.RemoveAt(gameObjects.Count-1);
			node.index = GetPrev();
			node.icon.sprite = sprites[node.index];
			gameObjects.Insert(0, node);
		}
	}

	private int GetNext(){
		if(gameObjects.Count == 0) return 0;
		return Wrap(gameObjects[gameObjects.Count-1].index+1);
	}

	private int GetPrev(){
		if(gameObjects.Count == 0) return 0;
		return Wrap(gameObjects[0].index-1);
	}
	
	/// <summary>
	/// Returns the sprite index of the slot whose world x is nearest zero.
	/// </summary>
	public int GetCenterIndex(){
		if(gameObjects.Count == 0) return 0;
		float dist = 1000;
		int index = 0;
		for(int i=0; i<Amount; i++){
			float mydist = Mathf.Abs(gameObjects[i].go.transform.position.x);
			if(mydist < dist){
				dist = mydist;
				index = gameObjects[i].index;
			}
		}
		return index;
	}

	Vector3 previous = Vector3.zero;

	public void OnBeginDrag(BaseEventData eventData){
		PointerEventData ped = (eventData as PointerEventData);
		previous = ped.position;
		drag = true;
		posCur = offset;
		posTar = offset;
	}

	public void OnDrag(BaseEventData eventData){
		PointerEventData ped = (eventData as PointerEventData);
		Vector3 position = ped.position;
		Vector3 delta = position - previous;
		// A drag across width pixels adds 5 / 2.7 × 2.1 ≈ 3.9 to offset, about four slots.
		float hit = (1.0f*delta.x/width)*5/spread;
		offset += hit*2.1f;
		previous = position;
		posCur = offset;
		posTar = offset;
	}
	
	public void OnEndDrag(BaseEventData eventData){
		drag = false;
		posCur = offset;
		posTar = offset;
	}

	public void OnClick(BaseEventData eventData){
		PointerEventData ped = (eventData as PointerEventData);
		float val =Camera.main.ScreenToWorldPoint(ped.position).x;
		// A tap right of world x = 1 lowers posTar by one, so the item on the right slides to the
		// center.
		if(val > 1){
			posTar -=1;
		}
		if(val < -1){
			posTar +=1;
		}
	}
}
