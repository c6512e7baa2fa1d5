using UnityEngine;

public class SetActiveOnEnable : MonoBehaviour
{
    //Reset the active state of gameObject when its activated.. typically for setting Countdown UI text gameObjects
    private void Start()
    {
        // Start runs only on an already active object, so this call does not change its active
        // state.
        this.gameObject.SetActive(true);
    }
}
