using Stride.UI;
using Stride.UI.Controls;
using Stride.UI.Panels;

namespace Spooky_Scary_Maze;

/// <summary>
/// The HUD, pause menu and win pages, holding the elements that HUDUpdater, Menu and Win look up
/// by name.
/// </summary>
public static class Views
{
    public static UIPage Hud() => Page(new Slider { Name = "StaminaBar" }, new ImageElement { Name = "HealthImage" });

    public static UIPage PauseMenu() => Page(new Button { Name = "NotQuit" }, new Button { Name = "Quit" });

    public static UIPage WinScreen() => Page(new EditText { Name = "EEE" });

    static UIPage Page(params UIElement[] elements)
    {
        var panel = new StackPanel();
        panel.Children.AddRange(elements);
        return new UIPage { RootElement = panel };
    }
}
