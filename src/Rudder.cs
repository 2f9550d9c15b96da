/*
 * Each frame, copies the yaw of a reference transform onto one side's pair of rudders, chosen by
 * the sign of the reference rotation, and zeroes the other pair. Front rudders take the negated
 * yaw and back rudders the same yaw, so the two turn opposite ways.
 */
using UnityEngine;

public class Rudder : MonoBehaviour {

    #region Fields

    public Transform rudderExample;

    public Transform leftFrontRudder;
    public Transform rightFrontRudder;
    public Transform leftBackRudder;
    public Transform rightBackRudder;

    public float ratio = 1f;

    #endregion

    #region Unity_Methods

    private void Update() {

        // The sign of the quaternion's y component picks the side. localEulerAngles.y runs from 0
        // to 360, so a yaw of -20 reads as 340: the front rudder gets -340, the same as 20, and
        // the back rudder gets 340, the same as -20.
        if (rudderExample.localRotation.y < 0) {

            leftFrontRudder.localEulerAngles = new Vector3(0, -rudderExample.localEulerAngles.y, 0);
            rightFrontRudder.localEulerAngles = new Vector3(0, 0, 0);

            leftBackRudder.localEulerAngles = new Vector3(0, rudderExample.localEulerAngles.y, 0);
            rightBackRudder.localEulerAngles = new Vector3(0, 0, 0);

        } else if (rudderExample.localRotation.y > 0) {

            leftFrontRudder.localEulerAngles =Vector3.zero;
            rightFrontRudder.localEulerAngles = new Vector3(0, -rudderExample.localEulerAngles.y, 0);

            leftBackRudder.localEulerAngles = Vector3.zero; 
            rightBackRudder.localEulerAngles = new Vector3(0, rudderExample.localEulerAngles.y, 0);
        } else {
            // A y component of exactly zero means no yaw, so all four rudders reset.
            leftFrontRudder.localEulerAngles = Vector3.zero;
            rightFrontRudder.localEulerAngles = Vector3.zero;

            leftBackRudder.localEulerAngles = Vector3.zero;
            rightBackRudder.localEulerAngles = Vector3.zero;
        }
    }

    #endregion

}
