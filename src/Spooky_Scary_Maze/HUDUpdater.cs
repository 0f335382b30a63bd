/*
 * Mirrors the player's stamina and health onto this entity's UI page: Start shows the UI and finds
 * a slider and an image by name, and Update copies the values into them each frame.
 */
using Stride.Engine;
using Stride.UI.Controls;

namespace Spooky_Scary_Maze;

public class HUDUpdater : SyncScript
{
    public Player playerScript;
    Slider staminaBar;
    ImageElement healthIndicator;
    public override void Start()
    {
        // Initialization of the script.
        Entity.Get<UIComponent>().Enabled = true;

        staminaBar = Stride.UI.VisualTreeHelper.FindVisualChildOfType<Slider>(Entity.Get<UIComponent>().Page.RootElement, "StaminaBar");
        // The slider's range is set once here.
        staminaBar.Maximum = playerScript.maxStamina;

        healthIndicator = Stride.UI.VisualTreeHelper.FindVisualChildOfType<ImageElement>(Entity.Get<UIComponent>().Page.RootElement, "HealthImage");
    }

    public override void Update()
    {
        // Do stuff every new frame
        staminaBar.Value = playerScript.stamina;
        // Opacity rises as health falls: at 100 of 100 it is 0, at 25 it is 0.75.
        healthIndicator.Opacity = 1 - playerScript.health/playerScript.maxHealth;
    }
}
