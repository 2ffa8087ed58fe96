/*
 * Forwards application focus changes to onFocus, but not in the editor.
 */
using UnityEngine;
using System;

public class OnApplicationFocusAction : MonoBehaviour
{
    public Action<bool> onFocus;

    void OnApplicationFocus(bool focus)
    {
        if(onFocus != null && !Application.isEditor)
        {
            onFocus(focus);
        }
    }
}
