/*
 * Fades a UISprite overlay in or out by 0.02 alpha per frame. When a fade ends, it sends a named
 * message to a caller object. setFade arms a fade and sets its direction, and Update steps it each
 * frame until it stops. The oldver fade-in rises only to the stored _alpha and sends no message.
 */
using UnityEngine;

public class BlackFade : MonoBehaviour {
	
	private string				method = "";
	/// <summary>
	/// Alpha read from the sprite in awake. It is the start level for fades out and the ceiling for
	/// oldver fades in.
	/// </summary>
	private float				_alpha = 0.0f;
	private bool 				_update = false;
	private bool				_transparent = false;
	private bool				_oldver = false;
	private GameObject			call;
	
	public UISprite				blackFade;
		
	public void awake() {
		_alpha = blackFade.alpha;
		_update = false;
		_oldver = false;
			
		// Starts a fade out with an empty method name, so no message is sent when it ends.
		setFade(true, gameObject, "");
	}

	public void Init()
	{
		setAlpha(0.0f);
		_update = false;
		_oldver = false;
	}

	void Update () {
		if((blackFade != null) && (_update == true)) {
			if(_transparent == true) {
				blackFade.alpha -= 0.02f;
				// The fade out stops at 0.001, not 0. That is the same floor setFade starts a fade
				// in from.
				if(blackFade.alpha <= 0.001f) {
					blackFade.alpha = 0.001f;
					_update = false;
					if(call != null) {
						if(method != "") {
							call.SendMessage(method);
						}
					}
				}
			} else {
				if(_oldver == true) {
					blackFade.alpha += 0.02f;
					if(blackFade.alpha >= _alpha) {
						blackFade.alpha = _alpha;
						_update = false;
					}
				}
				else {
					blackFade.alpha += 0.02f;
					if(blackFade.alpha >= 1.0f) {
						blackFade.alpha = 1.0f;
						_update = false;
						if(call != null) {
							if(method != "") {
								call.SendMessage(method);
							}
						}
					}
				}
			}
		}
	}

	public void setFade(bool transparent, GameObject obj, string name, bool oldver = false) {
		_update = true;
		_transparent = transparent;
		blackFade.alpha = transparent == true ? _alpha : 0.001f;
		_oldver = oldver;
		RaldanoNGUIUtility.setActive(blackFade.gameObject, true);

		call = obj;
		method = name;
	}
	
	public void setAlpha(float alpha) {
		blackFade.alpha = alpha;
	}
}
