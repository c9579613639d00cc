/*
 * Holds only drag fields: a target object, a recController, pointer and offset vectors, and a
 * 76x76 size.
 */
#pragma warning disable 649

using UnityEngine;

public class recDrag : MonoBehaviour
{
    GameObject targetObject;
    recController recControll;

    Vector2 _mouse;
    Vector3 _screenPoint;
    Vector3 _offset;
    bool _dragStart;

    float objW = 76f;
    float objH = 76f;
}
