/*
 * Holds an SDK version constant and delegate types for initialization and its result callback.
 */
using UnityEngine;

public abstract class PangleBase
{
    public const string PangleSdkVersion = "3.5.0.0";

    public delegate void PangleInitializeCallBack(bool success, string message);

    public delegate void InitializeSDK(PangleInitializeCallBack callback);
}
