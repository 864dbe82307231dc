/*
 * Rescales the direct children of this UI object once, on Awake, from a reference resolution to
 * the current screen. A first pass multiplies each child's position and scale by per-axis factors.
 * In MatchWidth or MatchHeight, both factors are set to the matched one. That pass also records
 * the outer edges of active children along the other axis, before and after scaling. A second pass
 * then shifts children on each side of the centre so that their edges keep the same share of the
 * distance to the screen edge.
 */
using UnityEngine;

[System.Serializable]
public enum UiScaleMode{MatchWidth, MatchHeight, Stretch}

[System.Serializable]
public class AkCanvasScaler:MonoBehaviour{


/// <summary>
/// These are the screen-to-reference ratios for each axis. In the match modes both end up equal,
/// and usedmult holds that value; in Stretch it stays 0.
/// </summary>
private float wmult;
private float hmult;
private float usedmult;
/// <summary>
/// These are the extents along the unmatched axis, before and after scaling. Because they start at
/// zero, a highest is never below 0 and a lowest is never above 0.
/// </summary>
private float oldHighest;
private float oldLowest;
private float newHighest;
private float newLowest;

/// <summary>
/// The old extents as a fraction of half the reference size, plus the offsets that move positive
/// and negative children toward their proportional edge.
/// </summary>
private float highGapPercent;
private float lowGapPercent;
private float topVar;
private float bottomVar;

	public UiScaleMode UI_SCALE_MODE;
	public Vector2 referenceResolution;
	
	public virtual void Awake(){
		wmult=(Screen.width/referenceResolution.x);
		hmult=(Screen.height/referenceResolution.y);
if(UI_SCALE_MODE==UiScaleMode.MatchWidth){
					usedmult=wmult;
					hmult=wmult;

				}else if(UI_SCALE_MODE==UiScaleMode.MatchHeight){
					usedmult=hmult;
					wmult=hmult;

				}else if(UI_SCALE_MODE==UiScaleMode.Stretch){
					
				}
var childIndex=0;
for(;childIndex<this.transform.GetChildCount();childIndex++){
			// Every child must be a RectTransform, or this cast throws.
			var child=((RectTransform)this.transform.GetChild(childIndex));

			// The size is read before this child is scaled, so the new extent below multiplies it
			// by usedmult.
			var width=child.sizeDelta.x*child.localScale.x;
var height=child.sizeDelta.y*child.localScale.y;
Vector2 size;size= new Vector2(width, height) ;
if(this.transform.GetChild(childIndex).transform.gameObject.activeSelf==true){
if(UI_SCALE_MODE==UiScaleMode.MatchWidth){
					if(oldHighest<(child.anchoredPosition.y+size.y/2)) oldHighest=(child.anchoredPosition.y+size.y/2);
					if(oldLowest>(child.anchoredPosition.y-size.y/2)) oldLowest=(child.anchoredPosition.y-size.y/2);

				}else if(UI_SCALE_MODE==UiScaleMode.MatchHeight){
					if(oldHighest<(child.anchoredPosition.x+size.x/2)) oldHighest=(child.anchoredPosition.x+size.x/2);
					if(oldLowest>(child.anchoredPosition.x-size.x/2)) oldLowest=(child.anchoredPosition.x-size.x/2);

				}
			}
Vector2 positionX;positionX= child.anchoredPosition ;
positionX.x*=wmult;
child.anchoredPosition = positionX;
Vector2 positionY;positionY= child.anchoredPosition ;
positionY.y*=hmult;
child.anchoredPosition = positionY;
child.localScale = new Vector3(child.localScale.x*wmult, child.localScale.y*hmult, child.localScale.z);
	
if(this.transform.GetChild(childIndex).transform.gameObject.activeSelf){
if(UI_SCALE_MODE==UiScaleMode.MatchWidth){
					if(newHighest<(child.anchoredPosition.y+size.y*usedmult/2)) newHighest=(child.anchoredPosition.y+size.y*usedmult/2);
					if(newLowest>(child.anchoredPosition.y-size.y*usedmult/2)) newLowest=(child.anchoredPosition.y-size.y*usedmult/2);

				}else if(UI_SCALE_MODE==UiScaleMode.MatchHeight){
					if(newHighest<(child.anchoredPosition.x+size.x*usedmult/2)) newHighest=(child.anchoredPosition.x+size.x*usedmult/2);
					if(newLowest>(child.anchoredPosition.x-size.x*usedmult/2)) newLowest=(child.anchoredPosition.x-size.x*usedmult/2);

				}

			}
}
if(UI_SCALE_MODE==UiScaleMode.MatchWidth){
				highGapPercent=(oldHighest/(referenceResolution.y*0.5f));
				lowGapPercent=(-oldLowest/(referenceResolution.y*0.5f));
			
				// Example in MatchWidth with reference 800x480 and screen 1600x1200: the factor is
				// 2. A child at y 200 with height 80 gives an old top of 240, so highGapPercent is
				// 1. Scaled, it sits at 400 with its top at 480, so topVar is 1200*1/2-480 = 120.
				topVar=(Screen.height*highGapPercent/2-newHighest);
				bottomVar=(-(Screen.height*lowGapPercent/2)-newLowest);

			}else if(UI_SCALE_MODE==UiScaleMode.MatchHeight){
				highGapPercent=(oldHighest/(referenceResolution.x*0.5f));
				lowGapPercent=(-oldLowest/(referenceResolution.x*0.5f));
			
				topVar=(Screen.width*highGapPercent/2-newHighest);
				bottomVar=(-(Screen.width*lowGapPercent/2)-newLowest);

			}
childIndex=0;
// Inactive children are shifted too. A child exactly on the centre line is not moved, and in
// Stretch this pass changes nothing.
for(;childIndex<this.transform.GetChildCount();childIndex++){
			var child=((RectTransform)this.transform.GetChild(childIndex));

if(UI_SCALE_MODE==UiScaleMode.MatchWidth){
				if(child.anchoredPosition.y>0){
Vector2 topPosition;topPosition= child.anchoredPosition ;
topPosition.y+=topVar;
child.anchoredPosition = topPosition;
				}
				if(child.anchoredPosition.y<0){
Vector2 bottomPosition;bottomPosition= child.anchoredPosition ;
bottomPosition.y+=bottomVar;
child.anchoredPosition = bottomPosition;
				}

			}else if(UI_SCALE_MODE==UiScaleMode.MatchHeight){
				if(child.anchoredPosition.x>0){
Vector2 topPosition;topPosition= child.anchoredPosition ;
topPosition.x+=topVar;
child.anchoredPosition = topPosition;
				}
				if(child.anchoredPosition.x<0){
Vector2 bottomPosition;bottomPosition= child.anchoredPosition ;
bottomPosition.x+=bottomVar;
child.anchoredPosition = bottomPosition;
				}

			}
}
}
	public virtual void Main(){}
}
