/*
 * Moves the player ragdoll by applying a force to its head each physics step. On mobile the input
 * comes from the on-screen joystick held by GameController; elsewhere it comes from the Horizontal
 * and Vertical axes, normalized to unit length. Either way the input is then scaled by
 * movementSpeed.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{

    private CharacterParts charParts;
    private CharacterParams charParams;
    private CnControls.SimpleJoystick androidJoystick;

    // Use this for initialization
    void Awake()
    {
        charParts = GetComponent<CharacterParts>();
        charParams = GetComponent<CharacterParams>();
        androidJoystick = GameController.instance.androidJoystick;
    }

    public void FixedUpdate()
    {
        Vector3 inputVector = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")).normalized;
        if (Application.isMobilePlatform)
        {
            // Joystick values are not normalized, so a partial tilt gives a weaker push.
            inputVector = new Vector3(androidJoystick.HorizintalAxis.Value, androidJoystick.VerticalAxis.Value);
        }
        inputVector *= charParams.movementSpeed;
        charParts.head.AddForce(inputVector);
    }

}
