/*
 * Show stores this popup in the shared CanvasGToken.currentPopup slot, and Done clears it.
 */
using UnityEngine;
namespace MelveLor
{
    public class Popup : BaseScr
    {

        public int x, y, w, h;

        public virtual void Show()
        {
            CanvasGToken.currentPopup = this;
        }

        public virtual void Done()
        {
            CanvasGToken.currentPopup = null;

        }
    }
}
