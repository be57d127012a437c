/*
 * Drives one dashboard gauge per component: each frame it reads a flight value from the helicopter
 * controller, converts it to a needle angle, and turns the needle only by the change since the
 * last frame. Because rotations are applied as deltas against saved angles, a needle's shown angle
 * is always its starting pose plus the current mapped value, so needles must be placed at the zero
 * reading in the scene. The fuel gauge also writes back to the controller, clamping negative fuel
 * to zero.
 */
using UnityEngine;

public class BBRotatePlane : MonoBehaviour
{

      /// <summary>
      /// Chosen in the Inspector; panelSolo has no case in Update, so a gauge of that type never
      /// moves.
      /// </summary>
      public enum strumentType
      {
            altimeter = 0,
            speed = 1,
            force = 2,
            compass = 3,
            horizon = 4,
            fuel = 5,
            panelSolo = 6
      }
      ;

      public strumentType _strumentType;
      public Transform needleSeconds;
      public Transform needleMinutes;
      public BBHelicopterScript _BBFlyControl;
      /// <summary>
      /// Last angle applied to each needle; subtracting it from the new angle gives the rotation
      /// for this frame.
      /// </summary>
      float savedAngleSeconds = 0f;
      float savedAngleMinutes = 0f;
      float savedAngl_z = 0f;
      float realAngleSeconds;
      float realAngleMinutes;
      float realAngle_z;
      float AngleSeconds=0f;
      float AngleMinutes=0f;
      float Angle_z=0f;
      public TextMesh rotationValue;
      Vector3 horizonAngle = Vector3.zero;

      void Start()
      {
            // Only the force gauge writes a number, so only it looks up the text object by name
            // when none is assigned.
            if (_strumentType == strumentType.force && rotationValue == null)
            {
                  rotationValue = GameObject.Find("textRotationValue").GetComponent<TextMesh>();
            }
            if (_BBFlyControl == null)
            {
                  // Needs an object tagged Player that carries BBHelicopterScript, otherwise this
                  // line throws.
                  _BBFlyControl = GameObject.FindGameObjectWithTag("Player").GetComponent<BBHelicopterScript>();
            }
      }
      void Update()
      {
            switch (_strumentType)
            {

                  case strumentType.altimeter:
                        // One full turn of the seconds needle per 100 altitude units and one turn
                        // of the minutes needle per 1000: altitude 250 gives 900 degrees, two and
                        // a half turns, and 90 degrees.
                        AngleSeconds = _BBFlyControl.altitude * 360 / 100;
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        needleSeconds.RotateAround(needleSeconds.position, Vector3.back, realAngleSeconds);

                        AngleMinutes = _BBFlyControl.altitude * 36 / 100;
                        realAngleMinutes = AngleMinutes - savedAngleMinutes;
                        savedAngleMinutes = AngleMinutes;

                        needleMinutes.RotateAround(needleMinutes.position, Vector3.back, realAngleMinutes);
                        break;

                  case strumentType.speed:
                        AngleSeconds = _BBFlyControl.speed * 360 / 100;
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        needleSeconds.RotateAround(needleSeconds.position, Vector3.back, realAngleSeconds);

                        AngleMinutes = _BBFlyControl.speed * 36 / 100;
                        realAngleMinutes = AngleMinutes - savedAngleMinutes;
                        savedAngleMinutes = AngleMinutes;

                        needleMinutes.RotateAround(needleMinutes.position, Vector3.back, realAngleMinutes);
                        break;

                  case strumentType.force:
                        // A force of 0.3 maps to 99.9 degrees, shown as 99.9 with one decimal.
                        AngleSeconds = _BBFlyControl.aerodynamicForce * 333;
                        rotationValue.text = AngleSeconds.ToString("F1");
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        needleSeconds.RotateAround(needleSeconds.position, Vector3.back, realAngleSeconds);

                        break;

                  case strumentType.compass:
                        // Heading turns the needle degree for degree.
                        AngleSeconds = _BBFlyControl.airplaneangley;
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        needleSeconds.RotateAround(needleSeconds.position, Vector3.back, realAngleSeconds);

                        break;

                  case strumentType.horizon:
                        AngleSeconds = _BBFlyControl.airplaneanglex;
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        AngleMinutes = _BBFlyControl.airplaneangley;
                        realAngleMinutes = AngleMinutes - savedAngleMinutes;
                        savedAngleMinutes = AngleMinutes;

                        Angle_z = _BBFlyControl.airplaneanglez;
                        realAngle_z = Angle_z - savedAngl_z;
                        savedAngl_z = Angle_z ;

                        // Pitch and roll deltas tilt the horizon in its own space; yaw does not
                        // turn it.
                        horizonAngle = new Vector3(realAngleSeconds, 0, realAngle_z);
                        needleSeconds.Rotate(horizonAngle, Space.Self);
                        break;

                  case strumentType.fuel:
                        // Clamps the shared fuel value so the needle never turns below the empty
                        // mark.
                        if (_BBFlyControl.fuel < 0)
                        {
                              _BBFlyControl.fuel = 0;
                        }
                        AngleSeconds = _BBFlyControl.fuel * 360 / 100;
                        realAngleSeconds = AngleSeconds - savedAngleSeconds;
                        savedAngleSeconds = AngleSeconds;

                        needleSeconds.RotateAround(needleSeconds.position, Vector3.back, realAngleSeconds);
                        break;
            }
      }
}
