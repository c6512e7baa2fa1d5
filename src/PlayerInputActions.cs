using UnityEngine.InputSystem;

// The project's input actions (Unity generates this class from the input actions asset):
// the InputActions map holds the primary touch's press and position
public class PlayerInputActions
{
    public InputActionsMap InputActions = new InputActionsMap();

    public void Enable()
    {
        InputActions.TouchPress.Enable();
        InputActions.TouchPosition.Enable();
    }

    public void Disable()
    {
        InputActions.TouchPress.Disable();
        InputActions.TouchPosition.Disable();
    }

    public class InputActionsMap
    {
        public InputAction TouchPress = new InputAction("TouchPress", InputActionType.Button, "<Touchscreen>/primaryTouch/press");
        public InputAction TouchPosition = new InputAction("TouchPosition", InputActionType.Value, "<Touchscreen>/primaryTouch/position");
    }
}
