/*
 * Each late update eases the camera's rotation toward the Euler angles at
 * rotationAngles[currentAngle], so changing the index turns the view; the index must stay within
 * the array.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

    public Vector3[] rotationAngles = new Vector3[] { new Vector3() };
    public int currentAngle = 0;
    [SerializeField]
    private float rotationSpeed;
    private void LateUpdate()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rotationAngles[currentAngle]), Time.fixedDeltaTime * rotationSpeed);
    }
}
