/*
 * Shows four opening text lines one at a time and then moves to the "Menu" scene. Awake caches the
 * label, and Update runs a phase machine once per frame. INIT resets the state. SERIF_IN loads the
 * string for serifCounter and starts a 0.8 second alpha tween. SERIF_LOOP waits until EventSkip
 * sets skipFlag. SERIF_END clears Share's resultPage and requests the scene change.
 */
using UnityEngine;
public class Opening : MonoBehaviour {
	public enum PHASE{
		INIT = 0,
				SERIF_IN,
				SERIF_LOOP,
				SERIF_END,
				NEXT_SCENE,
	};
	
	public PHASE nowPhase = PHASE.INIT;
	
	private bool skipFlag = false;
	
	private UIButton btnSkip;
	private UILabel labText;
	private float startTime;
	private int serifCounter = 0;
	
	const float SERIF_NEXT_TIME	=	2.0f;
	
	int SERIF_MAX_COUNT = 4;
	
	void Awake () {
		
		GameObject obj = GameObject.Find("BtnSkip");
		
		GameObject objLabel = GameObject.Find("LabelWords");
		labText = objLabel.GetComponent<UILabel>();
		
		nowPhase = PHASE.INIT;
		skipFlag = false;
		serifCounter = 0;
	}
	
	void Update () {
		
		switch(nowPhase){
		case PHASE.INIT:
			skipFlag = false;
			serifCounter = 0;
			// The label starts hidden so the first line does not flash before its fade-in begins.
			labText.alpha = 0f;
			nowPhase = PHASE.SERIF_IN;
			
			break;
		case PHASE.SERIF_IN:
			switch(serifCounter){
			case 0:
				labText.text = Share.get().dataTableManager.GetString("OPENING_TEXT_01");
				break;
			case 1:
				labText.text = Share.get().dataTableManager.GetString("OPENING_TEXT_02");
				break;
			case 2:
				labText.text = Share.get().dataTableManager.GetString("OPENING_TEXT_03");
				break;
			case 3:
				labText.text = Share.get().dataTableManager.GetString("OPENING_TEXT_04");
				break;
			}
			// Alpha is reset to 0 on every entry, so each new line fades in from invisible rather
			// than starting from the previous line's opacity.
			labText.alpha = 0f;
			UITweener.Begin<TweenAlpha>(labText.gameObject, 0.8f);
			startTime = Time.time;
			
			nowPhase = PHASE.SERIF_LOOP;
			break;
		case PHASE.SERIF_LOOP:
			if (skipFlag == true){
				serifCounter++;
				// With SERIF_MAX_COUNT at 4, counters 1 to 3 load the next line; the fourth skip
				// reaches 4 and ends the sequence.
				if (serifCounter < SERIF_MAX_COUNT){
					nowPhase = PHASE.SERIF_IN;
				}else{
					nowPhase = PHASE.SERIF_END;
				}
				// Clearing the flag makes one EventSkip call advance exactly one line.
				skipFlag = false;
			}
			break;
		case PHASE.SERIF_END:
			Share.get().param.resultPage = false;
			Share.get().sceneManager.SetScene("Menu");
			// NEXT_SCENE does nothing, so SetScene is called only once even though Update keeps
			// running.
			nowPhase = PHASE.NEXT_SCENE;
			break;
		case PHASE.NEXT_SCENE:
			break;
		}
	}
	
	private void EventSkip(){
		skipFlag = true;
	}
	
}
