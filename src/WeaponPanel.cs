using UnityEngine.UI;

/// <summary>
/// 武器面板
/// </summary>
public class WeaponPanel : PanelBase<WeaponPanel>
{
    public Text txtPlayerCoins;
}
