/*
 * Toggles a pause menu with Escape and wires its two buttons. Start finds the buttons by name on
 * the entity's UI page and subscribes the handlers. Resume hides the menu and locks a hidden mouse
 * again, and quit ends the process.
 */
using Stride.Engine;
using Stride.UI.Controls;
using Stride.UI.Events;
using Stride.UI;

namespace Spooky_Scary_Maze;

public class Menu : SyncScript
{
    UIComponent UI;
    UIPage page;
    Button resumeButton;
    Button quitButton;
    public override void Update()
    {
        if(Input.HasKeyboard && Input.IsKeyPressed(Stride.Input.Keys.Escape))
        {
            // This only flips the menu's visibility, and the Player script reacts to the same key
            // to free or relock the mouse.
            UI.Enabled = !UI.Enabled;
        }
    }
    public override void Start()
    {
        UI = Entity.Get<UIComponent>();
        page = UI.Page;

        resumeButton = VisualTreeHelper.FindVisualChildOfType<Button>(page.RootElement, "NotQuit");
        quitButton = VisualTreeHelper.FindVisualChildOfType<Button>(page.RootElement, "Quit");

        quitButton.Click += quitButtonPressed;
        resumeButton.Click += resumeButtonPressed;
    }

    private void resumeButtonPressed(object sender, RoutedEventArgs e)
    {
        Entity.Get<UIComponent>().Enabled = false;
        Game.IsMouseVisible = false;
        Input.LockMousePosition(false);
    }

    private void quitButtonPressed(object sender, RoutedEventArgs e)
    {
        System.Environment.Exit(0);
    }

}
