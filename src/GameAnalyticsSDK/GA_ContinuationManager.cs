using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace GameAnalyticsSDK
{
    public static class GA_ContinuationManager
    {
        #if UNITY_EDITOR
            #region EDITOR METHODS
            private class EditorCoroutine
            {
                public IEnumerator Routine { get; private set; }
                public Func<bool> Done { get; private set; }
                public Action ContinueWith { get; private set; }
        
                public EditorCoroutine(IEnumerator routine, Func<bool> done)
                {
                    Routine = routine;
                    Done = done;
                }
            }
            #endregion

        #endif
    }
}
