/*
 * Holds shared popup images, color values and a user-name check as static state. LoadGlobalImg
 * must run first: it fills the image fields, and paintBackGroundRoom reads subBox without checking
 * it. The image arrays come from CreateArrayImage, which appends an index to a base path.
 * paintBackGroundRoom draws a nine-piece frame, and CheckNameUser validates typed names character
 * by character.
 */
using UnityEngine;

namespace MelveLor
{
    public class ResGame
    {
        static Image[] subBox;
        public static Image[] buttonO;
        public static Image[] buttonG;
        public static Image[] btFace;
        public static int White = 0x00FFFFFF;
        public static int Gtoken = 0x00EDC933;

        public static int YellowFocus = 0x00FEF889;
        public static int Black = 0x00000000;
        public static int LineColorGT = 0x00ACADB5;

        public static Image[] checkbox;
        public static Image closeImg, ic_pass, ic_user, logo,imgButton,imgButtonArrow;
        public static Image imgWhiteBoder;

        public static string sPath = "GToken/";

        public static void LoadGlobalImg()
        {
            subBox = CreateArrayImage(sPath + "Img/Popup/po_0", 9);
            buttonO = CreateArrayImage(sPath + "Img/Popup/bt_Cancel_", 2);
            buttonG = CreateArrayImage(sPath + "Img/Popup/bt_Normal_", 2);
            btFace = CreateArrayImage(sPath + "Img/FaceB/bt_faces", 2);
            checkbox = CreateArrayImage(sPath + "Img/Gtoken/box_check", 2);
            closeImg = Image.CreateImagePNG(sPath + "Img/Gtoken/Close");
            ic_pass = Image.CreateImagePNG(sPath + "Img/Gtoken/ic_pass");
            ic_user = Image.CreateImagePNG(sPath + "Img/Gtoken/ic_user");
            logo = Image.CreateImagePNG(sPath + "Img/Gtoken/PlayToken- Logo");
            imgButton = Image.CreateImagePNG(sPath + "Img/Gtoken/button");
            imgButtonArrow = Image.CreateImagePNG(sPath + "Img/Gtoken/buttonArrow");
        }

        /// <summary>
        /// Loads the files path+0 through path+(length-1). For example, base po_0 with length 9
        /// yields po_00 through po_08.
        /// </summary>
        public static Image[] CreateArrayImage(string path, int length)
        {
            Image[] images = new Image[length];
            for (int i = 0; i < length; i++)
            {
                images[i] = Image.CreateImagePNG(path + i);
            }
            return images;
        }

        /// <summary>
        /// Nine-slice layout: pieces 0, 2, 6 and 8 are unscaled corners, 1 and 7 stretch across, 3
        /// and 5 stretch down, and 4 fills the middle. Most offsets use subBox[0] as the corner
        /// size, so with x=0, w=100 and a 10-pixel corner the top edge spans x=10 to 90.
        /// </summary>
        public static void paintBackGroundRoom(MyGraphics g, int x, int y, int w, int h)
        {
            CanvasGToken.ResetTrans(g);
            g.drawImage(subBox[0], x, y, 0);
            g.drawImageScale(subBox[1], x + subBox[0].w, y, w - 2 * subBox[0].w,
                            subBox[1].h, 0);
            g.drawImage(subBox[2], x + w - subBox[2].w, y, 0);

            g.drawImageScale(subBox[3], x, y + subBox[0].h,
                subBox[3].w, h - 2 * subBox[0].h, 0);
            g.drawImageScale(subBox[4], x + subBox[0].w, y + subBox[0].h, w
                    - 2 * subBox[0].w, h - 2 * subBox[0].h, 0);
            g.drawImageScale(subBox[5], x + w - subBox[0].w, y + subBox[0].h, subBox[5].w, h - 2
                    * subBox[0].h, 0);

            g.drawImage(subBox[6], x, y + h - subBox[0].h, 0);
            g.drawImageScale(subBox[7], x + subBox[0].w, y + h - subBox[0].h, w
                    - 2 * subBox[0].w, subBox[7].h, 0);
            g.drawImage(subBox[8], x + w - subBox[0].w, y + h - subBox[0].h, 0);
        }
        const string correctChar = "1234567890QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm._-";
        /// <summary>
        /// Accepts only ASCII letters, digits, '.', '_' and '-'. It rejects an empty name or one
        /// that starts with any of those three symbols; for example "a.b" passes, while "_ab" and
        /// "ab c" fail.
        /// </summary>
        public static bool CheckNameUser(string st)
        {
            if (st == string.Empty)
            {
                return false;
            }
            else
            {
                string c = st[0].ToString();
                if (c == "." || c == "_" || c == "-") return  false;
                foreach (char c1 in st)
                {
                    if (!correctChar.Contains(c1.ToString())) return false;
                }
            }
            return true;
        }
    }
}
