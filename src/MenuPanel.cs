using UnityEngine.UI;

/// <summary>
/// 菜单面板
/// </summary>
public class MenuPanel : PanelBase<MenuPanel>
{
    public Text txtPlayerCoins;
}
