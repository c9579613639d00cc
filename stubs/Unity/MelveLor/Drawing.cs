// Stand-in for the sign-in SDK's small drawing kit (canvas, screens, images, graphics) that its popup
// code in src/MelveLor uses. Nothing is drawn: images are loaded from Resources and keep their size.
using UnityEngine;

namespace MelveLor
{
	public class BaseScr
	{
	}

	public class CanvasGToken
	{
		public static Popup currentPopup;

		public static void ResetTrans(MyGraphics g)
		{
		}
	}

	public class Image
	{
		public Texture2D texture;
		public int w, h;

		public static Image CreateImagePNG(string path)
		{
			Image img = new Image();
			img.texture = Resources.Load<Texture2D>(path);
			if (img.texture != null) {
				img.w = img.texture.width;
				img.h = img.texture.height;
			}
			return img;
		}
	}

	public class MyGraphics
	{
		public void drawImage(Image img, int x, int y, int anchor)
		{
		}

		public void drawImageScale(Image img, int x, int y, int w, int h, int anchor)
		{
		}
	}
}
