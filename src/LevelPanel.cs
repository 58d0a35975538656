using UnityEngine.UI;

/// <summary>
/// 关卡面板
/// </summary>
public class LevelPanel : PanelBase<LevelPanel>
{
    public Text txtPlayerCoins;
}
