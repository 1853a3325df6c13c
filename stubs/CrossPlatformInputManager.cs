// A small replacement for Standard Assets' CrossPlatformInputManager, written from its callers: the
// on-screen controls (here the example) set buttons and axes, the scripts read them. A pressed button
// reads down during the next frame only; an axis holds its value until set again.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    static Dictionary<string, float> axes = new Dictionary<string, float>();
    static Dictionary<string, int> downInFrame = new Dictionary<string, int>();

    public static float GetAxis(string name) => axes.GetValueOrDefault(name);

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    public static bool GetButtonDown(string name) => downInFrame.GetValueOrDefault(name, -1) == Time.frameCount;

    public static void SetButtonDown(string name)
    {
        downInFrame[name] = Time.frameCount + 1;
    }
}
