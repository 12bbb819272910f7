using UnityEngine;
using System.Collections.Generic;

public class ShipLibrary : ScriptableObject
{
    public List<ShipData> ships;
    public bool enableAndroid;
    public bool enableiOS;

    public bool enabled
    {
        get
        {
#if UNITY_ANDROID
            return enableAndroid;
#else
			return enableiOS;
#endif
        }
    }
}
