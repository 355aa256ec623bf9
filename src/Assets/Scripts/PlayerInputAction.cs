/*
 * Defines the player's keyboard actions in code: Movement, Jump, Roll and Attack live in
 * PlayerActions. Enable and Disable switch all four together, since an Input System action reports
 * nothing until it is enabled.
 */
using UnityEngine.InputSystem;

public class PlayerInputAction
{
    public PlayerActions Player = new PlayerActions();

    public void Enable()
    {
        Player.Movement.Enable();
        Player.Jump.Enable();
        Player.Roll.Enable();
        Player.Attack.Enable();
    }

    public void Disable()
    {
        Player.Movement.Disable();
        Player.Jump.Disable();
        Player.Roll.Disable();
        Player.Attack.Disable();
    }

    public class PlayerActions
    {
        public InputAction Movement = new InputAction("Movement");
        public InputAction Jump = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Roll = new InputAction("Roll", binding: "<Keyboard>/leftShift");
        public InputAction Attack = new InputAction("Attack", binding: "<Keyboard>/j");

        public PlayerActions()
        {
            // Two 2D-vector composites on one action let both WASD and the arrow keys drive
            // Movement; W or the up arrow alone gives (0, 1).
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/upArrow")
                .With("Down", "<Keyboard>/downArrow")
                .With("Left", "<Keyboard>/leftArrow")
                .With("Right", "<Keyboard>/rightArrow");
        }
    }
}
