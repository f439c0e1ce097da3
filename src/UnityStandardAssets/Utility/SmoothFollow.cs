using UnityEngine;


namespace UnityStandardAssets.Utility
{
   public class SmoothFollow : MonoBehaviour
    {
        // The target we are following

        [SerializeField] private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField] private float distance = 10.0f;

        /// <summary>
        /// Higher values close the gap faster; at zero the angle never changes. Lerp clamps its
        /// factor, so a value times deltaTime of 1 or more snaps straight to the target.
        /// </summary>
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;

        [SerializeField] private float height = 5.0f;


        private void Start()
        {

        }

        /// <summary>
        /// Runs in LateUpdate so the target has already moved this frame before the camera follows.
        /// </summary>
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
            {
                return;
            }            

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            // The height is measured from the target's pivot, not from the ground.
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime );

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Offsets along the damped heading rather than the target's own, so the camera swings
            // around behind it while turning; e.g. distance 10 at angle 0 puts it 10 units toward
            // -z.
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);                       

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
