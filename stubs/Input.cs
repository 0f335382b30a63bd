// Stand-in for Stride's input system, which NuGet does not serve here: the host says what is held.
using System.Collections.Generic;
using System.Linq;
using Stride.Core.Mathematics;

namespace Stride.Input;

public enum Keys
{
    A, D, P, S, W, Space, Escape, LeftShift, NumPad3
}

public class InputManager
{
    readonly HashSet<Keys> held = new HashSet<Keys>();
    readonly HashSet<Keys> down = new HashSet<Keys>();
    readonly HashSet<Keys> pressed = new HashSet<Keys>();

    public bool HasKeyboard => true;
    public bool HasMouse => true;
    public Vector2 MouseDelta { get; private set; }
    public bool IsMousePositionLocked { get; private set; }

    public bool IsKeyDown(Keys key) => down.Contains(key);
    public bool IsKeyPressed(Keys key) => pressed.Contains(key);
    public void LockMousePosition(bool forceCenter = false) => IsMousePositionLocked = true;
    public void UnlockMousePosition() => IsMousePositionLocked = false;

    /// <summary>The host's keys held and mouse delta for the next frame.</summary>
    public void Hold(IEnumerable<Keys> keys, Vector2 mouseDelta)
    {
        held.Clear();
        held.UnionWith(keys);
        MouseDelta = mouseDelta;
    }

    internal void Update()
    {
        pressed.Clear();
        pressed.UnionWith(held.Except(down));
        down.Clear();
        down.UnionWith(held);
    }
}
