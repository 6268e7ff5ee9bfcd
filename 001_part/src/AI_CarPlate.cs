/*
 * Flags the car as going the wrong way while its plate stays inside an object named
 * WrongWayTriggers, and on each such physics step asks the car body's AICar_Script to reset,
 * passing that flag.
 */
using UnityEngine;

[System.Serializable]
public class AI_CarPlate : MonoBehaviour
{
  private bool isWrongWay;
  public bool TouchinBottom = true;
  public GameObject carBody;
  public Transform _transform;

  public AICar_Script script;
  public int angle;

  // Use this for initialization
  public virtual void Awake ()
  {
    _transform = transform;
    script = (AICar_Script)carBody.GetComponent("AICar_Script");
  }

  public virtual void OnTriggerStay (Collider other)
  {
    if (other.name == "WrongWayTriggers") {
      angle = (int)Vector3.Angle (other.transform.forward, _transform.forward);

      // An angle of 100 degrees or more between the two forward vectors counts as wrong way; both
      // branches still call the reset.
      if (angle >= 100) {
        isWrongWay = true;
        resetCarPosition ();
      } else {
        isWrongWay = false;
        resetCarPosition ();
      }
    }
  }

  public virtual void resetCarPosition ()
  {
    script.resetCarPosition (isWrongWay);
  }
}
