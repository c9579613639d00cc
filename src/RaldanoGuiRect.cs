/*
 * Builds 80-pixel-wide rectangles anchored to a screen corner and stacked in rows of the given
 * height, for placing GUI buttons.
 */
using UnityEngine;

public class RaldanoGuiRect
{
    public enum Position
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
    };

    public static Rect getPos(Position position, int offset, int height = 24)
    {
        Rect tRect;

        // The offset is a row index. For example, offset 2 with height 24 shifts the rectangle 48
        // pixels down.
        int l_offset = offset * height;

        switch (position)
        {
            case Position.LeftTop:
                tRect = new Rect(0, 0 + l_offset, 80, height);
                break;

            case Position.LeftBottom:
                // With offset 0 the rectangle sits flush with the bottom edge, for example y = 600
                // - 24 = 576 on a 600-pixel screen.
                tRect = new Rect(0, Screen.height - height + l_offset, 80, height);
                break;

            case Position.RightTop:
                tRect = new Rect(Screen.width - 80, 0 + l_offset, 80, height);
                break;

            case Position.RightBottom:
                tRect = new Rect(Screen.width - 80, Screen.height - height + l_offset, 80, height);
                break;

            default:
                tRect = new Rect(0, 0 + l_offset, 80, height);
                break;
        }

        return tRect;
    }
}
