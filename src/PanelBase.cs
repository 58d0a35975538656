using UnityEngine;

/// <summary>
/// 面板基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class PanelBase<T> : MonoBehaviour where T : PanelBase<T>
{
    public static T Instance;

    protected void Awake()
    {
        Instance = (T)this;
    }
}
