/*
 * Each frame turns this object to face against the camera's forward, keeping the camera's up, and
 * recolors its first child; Camera.main fills an unset camera.
 */
using UnityEngine;

public class GlowPlaneOrient : MonoBehaviour
{
    public Camera m_Camera;

    void Start()
    {
        if (!m_Camera)
        {
            m_Camera = Camera.main;
        }
    }

    void Update()
    {
        transform.rotation = Quaternion.LookRotation(-(m_Camera.transform.forward), m_Camera.transform.up);
        float distance = (m_Camera.transform.position - transform.position).sqrMagnitude;
        transform.GetChild(0).renderer.material.color = new Color(0f, 0f, 0f, (distance * 0f));
    }
}
