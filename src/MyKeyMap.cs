/// <summary>
/// Translates Unity key codes into integer codes. Letters give lowercase ASCII values; digits,
/// space and the listed symbols give their ASCII values; arrows, Backspace, Return, F1 and F2 give
/// negative codes. The table is built once in the static constructor, and map only reads it
/// afterwards.
/// </summary>
public class MyKeyMap
{
    /// <summary>
    /// Keys are boxed KeyCode values and values are boxed ints; map unboxes them on lookup.
    /// </summary>
    static System.Collections.Hashtable h ;

    /// <summary>
    /// Hashtable.Add throws on a repeated key. Adding any KeyCode twice here would make the type
    /// fail to initialize, and every later map call would then throw.
    /// </summary>
    static MyKeyMap()
    {
        h = new System.Collections.Hashtable();

        // Letters always map to the lowercase code, for example A to 97. The table holds no Shift
        // state, so uppercase codes are never produced here.
        h.Add(UnityEngine.KeyCode.A, 97);
        h.Add(UnityEngine.KeyCode.B, 98);
        h.Add(UnityEngine.KeyCode.C, 99);
        h.Add(UnityEngine.KeyCode.D, 100);
        h.Add(UnityEngine.KeyCode.E, 101);
        h.Add(UnityEngine.KeyCode.F, 102);
        h.Add(UnityEngine.KeyCode.G, 103);
        h.Add(UnityEngine.KeyCode.H, 104);
        h.Add(UnityEngine.KeyCode.I, 105);
        h.Add(UnityEngine.KeyCode.J, 106);
        h.Add(UnityEngine.KeyCode.K, 107);
        h.Add(UnityEngine.KeyCode.L, 108);
        h.Add(UnityEngine.KeyCode.M, 109);
        h.Add(UnityEngine.KeyCode.N, 110);
        h.Add(UnityEngine.KeyCode.O, 111);
        h.Add(UnityEngine.KeyCode.P, 112);
        h.Add(UnityEngine.KeyCode.Q, 113);
        h.Add(UnityEngine.KeyCode.R, 114);
        h.Add(UnityEngine.KeyCode.S, 115);
        h.Add(UnityEngine.KeyCode.T, 116);
        h.Add(UnityEngine.KeyCode.U, 117);
        h.Add(UnityEngine.KeyCode.V, 118);
        h.Add(UnityEngine.KeyCode.W, 119);
        h.Add(UnityEngine.KeyCode.X, 120);
        h.Add(UnityEngine.KeyCode.Y, 121);
        h.Add(UnityEngine.KeyCode.Z, 122);
        h.Add(UnityEngine.KeyCode.Alpha0, 48);
        h.Add(UnityEngine.KeyCode.Alpha1, 49);
        h.Add(UnityEngine.KeyCode.Alpha2, 50);
        h.Add(UnityEngine.KeyCode.Alpha3, 51);
        h.Add(UnityEngine.KeyCode.Alpha4, 52);
        h.Add(UnityEngine.KeyCode.Alpha5, 53);
        h.Add(UnityEngine.KeyCode.Alpha6, 54);
        h.Add(UnityEngine.KeyCode.Alpha7, 55);
        h.Add(UnityEngine.KeyCode.Alpha8, 56);
        h.Add(UnityEngine.KeyCode.Alpha9, 57);
        h.Add(UnityEngine.KeyCode.Space, 32);
        // Negative codes cannot collide with the positive character codes in this table.
        h.Add(UnityEngine.KeyCode.F1, -21);
        h.Add(UnityEngine.KeyCode.F2, -22);
        h.Add(UnityEngine.KeyCode.UpArrow, -1);
        h.Add(UnityEngine.KeyCode.DownArrow, -2);
        h.Add(UnityEngine.KeyCode.LeftArrow, -3);
        h.Add(UnityEngine.KeyCode.RightArrow, -4);
        h.Add(UnityEngine.KeyCode.Backspace, -8);
        h.Add(UnityEngine.KeyCode.Return, -5);
        h.Add(UnityEngine.KeyCode.Period, 46);
        h.Add(UnityEngine.KeyCode.At, 64); //@
        h.Add(UnityEngine.KeyCode.Exclaim, 33); //!
        h.Add(UnityEngine.KeyCode.Hash, 35); //#
        h.Add(UnityEngine.KeyCode.Dollar, 36);//$
        h.Add(UnityEngine.KeyCode.Ampersand, 38);//&
        h.Add(UnityEngine.KeyCode.LeftParen, 40);//(
        h.Add(UnityEngine.KeyCode.RightParen, 41);//)
        h.Add(UnityEngine.KeyCode.Asterisk, 42);//*
        h.Add(UnityEngine.KeyCode.Plus, 43);//+
        h.Add(UnityEngine.KeyCode.Minus, 45);//-
        h.Add(UnityEngine.KeyCode.Slash, 47);//forward slash
        h.Add(UnityEngine.KeyCode.Colon, 58);//:
        h.Add(UnityEngine.KeyCode.Semicolon, 59);//;
        h.Add(UnityEngine.KeyCode.Less, 60);//<
        h.Add(UnityEngine.KeyCode.Equals, 61);//=
        h.Add(UnityEngine.KeyCode.Greater, 62);//>
        h.Add(UnityEngine.KeyCode.Question, 63);//?
        h.Add(UnityEngine.KeyCode.LeftBracket, 91);//[
        h.Add(UnityEngine.KeyCode.RightBracket, 93);//]
        h.Add(UnityEngine.KeyCode.Caret, 94);//^
        h.Add(UnityEngine.KeyCode.Underscore, 95);//_
        h.Add(UnityEngine.KeyCode.BackQuote, 96);//`

    }

    /// <summary>
    /// The Hashtable indexer yields null for a missing key, so any unlisted key, such as Tab,
    /// returns 0 rather than throwing.
    /// </summary>
    public static int map(UnityEngine.KeyCode k)
    {
        object ob = h[k];
        if (ob == null)
            return 0;
        return (int)ob;
    }
}
