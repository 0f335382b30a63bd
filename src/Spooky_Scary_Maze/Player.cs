/*
 * First-person controller that also holds the health and stamina other scripts read. Each frame,
 * Update turns mouse motion into body yaw and camera pitch, and builds a velocity from WASD, Shift
 * and Space rotated by that yaw. It also times footsteps while grounded, drains and refills
 * stamina, heals after a delay, and reloads currentScene at zero health. Ground contact comes from
 * isOnFloorScript.
 */
using Stride.Core.Mathematics;
using Stride.Engine;
using Stride.Physics;
using System;
using Stride.Core.Serialization;

namespace Spooky_Scary_Maze;

public class Player : SyncScript
{
    /// <summary>
    /// The setter clamps to 0..maxHealth and restarts the healing delay on any decrease, so a
    /// 25-point hit at 100 leaves 75 and pauses healing for 5 seconds.
    /// </summary>
    public float health
    {
        get => _health;
        set
        {
            if (value < _health)
            {
                timeSinceTakenDamage = 0f;
            }
            _health = Math.Clamp(value, 0, maxHealth);
        }
    }

    public float stamina
    {
        get => _stamina;
        // Clamping to exactly 0 is what lets the stamina != 0 test in Update stop sprinting once
        // stamina runs out.
        set => _stamina = Math.Clamp(value, 0, maxStamina);
    }
    
    public float walkSpeed = 6f;
    public float runSpeed = 10f;
    public float jumpForce = 5f;
    public float mouseSensitivity = 1f;
    public float maxCameraXRotation = 75f;
    public float minCameraXRotation = -75f;
    public RigidbodyComponent plrBody;
    public TransformComponent cameraTransform;
    public RigidBodyIsOnFloor isOnFloorScript;
    public AudioEmitterComponent audioEmitter;

    public double timeBetweenFootsteps = 0.5;
    public float maxStamina = 100f;
    public float maxHealth = 100f;
    public UrlReference<Scene> currentScene;


    Vector2 moveDirection = Vector2.Zero;
    /// <summary>
    /// In radians: Y yaws the whole entity, and X pitches only the camera.
    /// </summary>
    Vector3 camera_rotation = Vector3.Zero;

    float currentSpeed = 6f;
    float _health = 100f;
    float _stamina = 100f;
    double timeSinceLastFootstep = 0;
    double timeSinceStoppedRunning = 0;
    double timeSinceTakenDamage = 0;

    Stride.Audio.AudioEmitterSoundController footstepSoundController;

    public override void Start()
    {
        // Initialization of the script.
        Input.LockMousePosition();
        Game.IsMouseVisible = false;
        plrBody.AngularFactor = Vector3.Zero;
        footstepSoundController = audioEmitter["Footstep"];

        stamina = maxStamina;
        health = maxHealth;
    }

    public override void Update()
    {
        // Do stuff every new frame
        timeSinceStoppedRunning += Game.UpdateTime.Elapsed.TotalSeconds;
        timeSinceTakenDamage += Game.UpdateTime.Elapsed.TotalSeconds;

        // Camera rotation
        if (Input.HasMouse && Input.IsMousePositionLocked)
        {
            camera_rotation.Y -= Input.MouseDelta.X * mouseSensitivity;
            camera_rotation.X -= Input.MouseDelta.Y * mouseSensitivity;
            // The degree limits are converted to radians, so by default the pitch stays within
            // about ±1.31 radians.
            camera_rotation.X = Math.Clamp(camera_rotation.X, MathUtil.DegreesToRadians(minCameraXRotation), MathUtil.DegreesToRadians(maxCameraXRotation));
        }

        Entity.Transform.Rotation = Quaternion.RotationY(camera_rotation.Y);
        cameraTransform.Rotation = Quaternion.RotationX(camera_rotation.X);


        if(Input.HasKeyboard && Input.IsKeyPressed(Stride.Input.Keys.Escape))
        {
            // Shows the cursor if it was locked, then swaps the lock state, so each Escape
            // switches between mouselook and a free cursor.
            Game.IsMouseVisible = Input.IsMousePositionLocked;
            if (!Input.IsMousePositionLocked)
            {
                Input.LockMousePosition(false);
            }
            else
            {
                Input.UnlockMousePosition();
            }
        }


        // Calculate new velocity vector
        Vector3 newVelocity = Vector3.Zero;
        moveDirection = Vector2.Zero;

        // Always have the gravity effect the player
        if (isOnFloorScript.onFloor || isOnFloorScript.onSlope)
        {
            // On the ground the vertical speed is reset to 0 each frame so it does not build up,
            // while in the air the physics Y velocity is kept so gravity acts.
            newVelocity.Y = 0f;
        }
        else
        {
            newVelocity.Y = plrBody.LinearVelocity.Y;
        }


        // Update the keyboard movements
        if (Input.HasKeyboard)
        {
            // Sprinting needs stamina above 0, and holding Shift restarts the stamina refill delay
            // even when standing still.
            if (Input.IsKeyDown(Stride.Input.Keys.LeftShift) && stamina != 0)
            {
                currentSpeed = runSpeed;
                timeSinceStoppedRunning = 0;
            }
            else
            {
                currentSpeed = walkSpeed;
            }

            if (Input.IsKeyDown(Stride.Input.Keys.Space) && isOnFloorScript.onFloor)
            {
                newVelocity.Y = jumpForce;
            }

            if (Input.IsKeyDown(Stride.Input.Keys.W))
            {
                moveDirection.Y += -1;
            }

            if (Input.IsKeyDown(Stride.Input.Keys.S))
            {
                moveDirection.Y += 1;
            }

            if (Input.IsKeyDown(Stride.Input.Keys.A))
            {
                moveDirection.X += -1;
            }

            if (Input.IsKeyDown(Stride.Input.Keys.D))
            {
                moveDirection.X += 1;
            }


            // Handle moonderfull sounds
            if(Input.IsKeyPressed(Stride.Input.Keys.W) || Input.IsKeyPressed(Stride.Input.Keys.A) || Input.IsKeyPressed(Stride.Input.Keys.S) || Input.IsKeyPressed(Stride.Input.Keys.D))
            {
                // A fresh key press plays a step at once and restarts the footstep timer, so the
                // first step does not wait timeBetweenFootsteps.
                if (isOnFloorScript.onFloor || isOnFloorScript.onSlope)
                {
                    timeSinceLastFootstep = 0;
                    // Pitch falls between 0.95 and 1.0 here and between 0.95 and 1.15 for timed
                    // steps below, and the volume set here stays for later steps.
                    footstepSoundController.Pitch = 0.95f + new System.Random().NextSingle() / 20f;
                    footstepSoundController.Volume = 2;
                    footstepSoundController.Play();
                }
            }

            if (Input.IsKeyDown(Stride.Input.Keys.W) || Input.IsKeyDown(Stride.Input.Keys.A) || Input.IsKeyDown(Stride.Input.Keys.S) || Input.IsKeyDown(Stride.Input.Keys.D))
            {
                if(isOnFloorScript.onFloor || isOnFloorScript.onSlope)
                {
                    timeSinceLastFootstep = timeSinceLastFootstep + Game.UpdateTime.Elapsed.TotalSeconds;

                    if (timeSinceLastFootstep >= timeBetweenFootsteps)
                    {
                        timeSinceLastFootstep = 0;
                        footstepSoundController.Pitch = 0.95f + new System.Random().NextSingle() / 5f;
                        footstepSoundController.Play();
                    }
                    if(currentSpeed == runSpeed)
                    {
                        // Drains 15 per second while a movement key is held on the ground at run
                        // speed, so a full 100 lasts about 6.7 seconds.
                        stamina -= 15f * (float)Game.UpdateTime.Elapsed.TotalSeconds;
                    }
                }

            }

            if (Input.IsKeyPressed(Stride.Input.Keys.NumPad3))
            {
                health -= 25;
            }
        }


        // After 2 seconds without sprint input, stamina refills at 30 per second, going from 0 to
        // 100 in about 3.3 seconds.
        if(timeSinceStoppedRunning >= 2)
        {
            stamina = stamina + 30f * (float)Game.UpdateTime.Elapsed.TotalSeconds;
        }

        // Regain health passively
        if(timeSinceTakenDamage >= 5)
        {
            // Heals 10 per second once 5 seconds pass without a decrease, and the setter stops it
            // at maxHealth because a rise does not reset the delay.
            health = health + 10f * (float)Game.UpdateTime.Elapsed.TotalSeconds;
        }


        // Put things into action
        if(health == 0)
        {
            Content.Unload(SceneSystem.SceneInstance.RootScene);
            SceneSystem.SceneInstance.RootScene = Content.Load<Scene>(currentScene);
        }

        // Normalizing keeps diagonal input from being faster: W plus D gives about (0.707, -0.707)
        // instead of (1, -1).
        moveDirection.Normalize();
        newVelocity = new Vector3(moveDirection.X * currentSpeed, newVelocity.Y, moveDirection.Y * currentSpeed);

        // Rotating by the body's yaw turns local input into world space, so W moves where the
        // player faces.
        newVelocity = Vector3.Transform(newVelocity, Entity.Transform.Rotation);

        plrBody.LinearVelocity = newVelocity;
    }
}
