/*
 * Fits a UI object to the screen once on Awake. Sprites keep their height and get a width matching
 * the screen's width-to-height ratio, textures scale by that ratio, and box colliders cover the
 * full screen in pixels. bBoxColliderOnly limits this to the collider.
 */
using UnityEngine;

public class FullSizeScript : MonoBehaviour
{
	public bool bBoxColliderOnly;

	float fScale;
	float withRate;
	float heightRate;
	float minSpriteW = 640;

	void Awake()
	{
		fScale = (float)Screen.width / (float)Screen.height;
		withRate = 480.0f/Screen.width;
		heightRate = 800.0f/Screen.height;
		
		if(!bBoxColliderOnly)
		{
			
			if( gameObject.GetComponent<UISprite>() != null
				|| gameObject.GetComponent<UISlicedSprite>() != null )
			{
				float tempY = 0;
				float tempX = 0;
				if ( gameObject.tag == "FULL_BG" )
				{
					tempY = gameObject.transform.localScale.y - 120.0f;
				}
				else if ( gameObject.name == "Foot_base" )
				{
					tempY = 960;
				}else
				{
					tempY = gameObject.transform.localScale.y;
				}
				
				// For a 480 by 800 screen and a height of 800, the width is 480 and is then raised
				// to the 640 minimum.
				tempX = tempY / Screen.height * Screen.width;
				tempX = (tempX < minSpriteW)? minSpriteW : tempX;
				
				gameObject.transform.localScale = new Vector3(tempX, gameObject.transform.localScale.y, 1);
			}
			else if (gameObject.GetComponent<UITexture>() != null)
			{
				UITexture t = gameObject.GetComponent<UITexture>();
				t.transform.localScale = new Vector3(fScale, fScale, 0);
			}
			
			if(gameObject.GetComponent<BoxCollider>() != null)
			{
				gameObject.GetComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 0);
			}
		}else if(gameObject.GetComponent<BoxCollider>() != null)
		{
			gameObject.GetComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 0);
		}
	}
}
