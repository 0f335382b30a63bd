/*
 * Awaits each new collision on this entity's static collider. When the other collider belongs to
 * an entity named Player, it enables the UI and sets the text of an EditText named EEE.
 */
using Stride.UI.Events;
using Stride.UI.Controls;
using Stride.Physics;
using Stride.Engine;
using Stride.UI;
using System.Threading.Tasks;
using System;

namespace Spooky_Scary_Maze;

public class Win : AsyncScript
{
    public override async Task Execute()
    {
        var trigger = Entity.Get<StaticColliderComponent>();
        while (Game.IsRunning)
        {
            Collision collision = await trigger.NewCollision();
            // The ternary picks whichever side of the pair is not this trigger.
            if (((trigger == collision.ColliderA) ? collision.ColliderB : collision.ColliderA).Entity.Name == "Player")
            {
                UIComponent UI = Entity.Get<UIComponent>();
                UI.Enabled = true;
                EditText youWon = VisualTreeHelper.FindVisualChildOfType<EditText>(UI.Page.RootElement, "EEE");
                youWon.Text = "YOU won!";
            }
        }
    }
}
