/*
 * Shared static settings: a fixed GUI scale of 3 and two debug switches.
 */
using UnityEngine;

public class RaldanoNoUtility
{
    static public float guiScale()
    {
        return 3f;
    }

    static public bool isDebugSwitch { set; get; }
  static public bool isDebugDataUpdate { set; get; }
}
