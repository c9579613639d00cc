using UnityEngine;

/// <summary>
/// ショップメニュー (tab 3). MenuTab shows and hides its root; nothing else is called on it.
/// </summary>
public class MenuShop : MonoBehaviour
{
}
