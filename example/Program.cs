using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's and the scene's part: builds the scene, runs the player loop and presses the game's
/// buttons named on the command line.
/// </summary>
public static class Program
{
    public const float FrameLength = 1f / 60;

    /// <summary>
    /// Builds the scene as Unity would load it: the ad manager's object with its three networks, and the
    /// three panels, each with its coin text.
    /// </summary>
    public static (ManagerAds Manager, GoogleAds Google, UnityAds Unity, ChartboostAds Chartboost) BuildScene(string packageName)
    {
        var ads = new GameObject();
        var manager = ads.AddComponent<ManagerAds>();
        var google = ads.AddComponent<GoogleAds>();
        var unity = ads.AddComponent<UnityAds>();
        var chartboost = ads.AddComponent<ChartboostAds>();
        manager.packageName = packageName;
        Serialize(manager, "googleAds", google);
        Serialize(manager, "unityAds", unity);
        Serialize(manager, "chartboostAds", chartboost);
        new GameObject().AddComponent<WeaponPanel>().txtPlayerCoins = CoinText();
        new GameObject().AddComponent<MenuPanel>().txtPlayerCoins = CoinText();
        new GameObject().AddComponent<LevelPanel>().txtPlayerCoins = CoinText();
        return (manager, google, unity, chartboost);
    }

    /// <summary>
    /// Lets that much game time pass, a frame at a time.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int frame = (int)Math.Ceiling(seconds / FrameLength); frame > 0; frame--)
        {
            PlayerLoop.RunFrame(FrameLength);
        }
    }

    public static void Main(string[] args)
    {
        int package = Array.IndexOf(args, "--package");
        BuildScene(package < 0 ? "" : args[package + 1]);
        PlayerLoop.RunFrame(FrameLength);
        for (int i = 0; i < args.Length; i++)
        {
            var button = typeof(ManagerAds).GetMethod(args[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (i == package)
            {
                i++;
            }
            else if (args[i] == "wait")
            {
                Wait(float.Parse(args[++i], CultureInfo.InvariantCulture));
            }
            else if (button == null)
            {
                Console.WriteLine("Unknown button, skipped: " + args[i]);
            }
            else
            {
                Console.WriteLine("> " + args[i]);
                button.Invoke(ManagerAds.Instance, null);
            }
        }
        Console.WriteLine("WeaponPanel coins: " + WeaponPanel.Instance.txtPlayerCoins.text);
        Console.WriteLine("MenuPanel coins: " + MenuPanel.Instance.txtPlayerCoins.text);
        Console.WriteLine("LevelPanel coins: " + LevelPanel.Instance.txtPlayerCoins.text);
        Console.WriteLine("GUI: " + string.Join(" | ", GUILayout.Drawn));
    }

    private static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    private static Text CoinText()
    {
        var text = new GameObject().AddComponent<Text>();
        text.text = PlayerProxy.Instance.Coins.ToString();
        return text;
    }
}
