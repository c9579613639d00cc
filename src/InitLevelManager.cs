/*
 * Shows a splash image centred over a black full-screen fill while the next scene loads. Start
 * builds the black texture, keeps this object across the load and requests the following scene.
 * OnLevelWasLoaded then clears the flag that OnGUI checks before drawing.
 */
#pragma warning disable 649

using UnityEngine;

public class InitLevelManager : MonoBehaviour
{
	public Texture2D splash;
	private Texture2D background;
	
	private bool loading = true;
	
	void Start()
	{
		background = new Texture2D( 2, 2 );
		background.SetPixels( new Color[]{Color.black, Color.black, Color.black, Color.black } );
		background.Apply();
		
		DontDestroyOnLoad( gameObject );
		Application.LoadLevel( Application.loadedLevel + 1 );
	}
	
	void OnLevelWasLoaded( int level )
	{
		loading = false;
	}
	
	void OnGUI()
	{
		if( !loading )
			return;
		
		float width = splash.width;
		float height = splash.height;
		if( width > Screen.width )
		{
			// Shrinks a splash wider than the screen while keeping its aspect: a 1280x720 splash
			// on a 640-wide screen gives a ratio of 0.5 and is drawn at 640x360.
			float ratio = Screen.width / width;
			width *= ratio;
			height *= ratio;
		}
		
		GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), background );
		GUI.DrawTexture( new Rect( ( Screen.width - width ) * 0.5f, ( Screen.height - height ) * 0.5f, width, height ), splash );
	}
}
