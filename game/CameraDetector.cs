/*
 * Turns sightings of a target into a danger level for the camera on this object. Target calls
 * Detected while this camera renders it, and Detected casts rays toward the eight corners of the
 * target's box collider, marking it seen if any ray hits it. Update raises the danger faster the
 * nearer the target is to screen point (400,300), or lets it decay otherwise. Once the alarm level
 * is reached, Update notifies the GamestateHandler on the main camera unless the camera is broken.
 * It then clears seeingStuff, so every frame needs a fresh sighting.
 */
using UnityEngine;

public class CameraDetector : MonoBehaviour {
  public float dangerLevel = 0;
  bool seeingStuff = false;
  public bool isSeeingStuff { get { return seeingStuff; } }
  public GamestateHandler gamestateHandler;

  public float maxDangerLevel = 3;
  public float alarmDangerLevel = 2.5f;

  public bool broken = false;


  private Transform seenObject;
  private float maxAlertDist = 300;
  private float alertMultiplier = 1;

  void Start()
  {
    camera.aspect = 1.1f;
    // The distance from (400,300) to the screen corner (0,0) is 500, the largest distance used to
    // scale the alert.
    maxAlertDist = new Vector3(400, 300, 0).magnitude;
  }
  public void Detected (Transform whatWasSeen) {
    seenObject = whatWasSeen;
    var box = whatWasSeen.GetComponentInChildren<BoxCollider>();
    var extents = box.extents;
    extents.x *= box.transform.localScale.x;
    extents.y *= box.transform.localScale.y;
    extents.z *= box.transform.localScale.z;
    // The scaled half-sizes are turned into world directions so that the corners below follow the
    // box's rotation.
    extents = box.transform.TransformDirection(extents);
    var pos = box.transform.position;
    var hidden = true;
    corners[0] = pos + new Vector3( extents.x,  extents.y,  extents.z);
    corners[1] = pos + new Vector3(-extents.x,  extents.y,  extents.z);
    corners[2] = pos + new Vector3( extents.x, -extents.y,  extents.z);
    corners[3] = pos + new Vector3(-extents.x, -extents.y,  extents.z);
    corners[4] = pos + new Vector3(-extents.x, -extents.y, -extents.z);
    corners[5] = pos + new Vector3( extents.x, -extents.y, -extents.z);
    corners[6] = pos + new Vector3(-extents.x,  extents.y, -extents.z);
    corners[7] = pos + new Vector3( extents.x,  extents.y, -extents.z);

    var origin = transform.position;
    foreach (var p in corners) {
      var dir = p - origin;
      RaycastHit hitInfo;
      if (Physics.Raycast(origin, dir, out hitInfo)) {
        // collider.transform is the target, or its parent...
        if (hitInfo.collider.transform == whatWasSeen || hitInfo.collider == box) {
          hidden = false;
          break;
        }
      }
    }
    seeingStuff = !hidden;
  }
  Vector3[] corners = new Vector3[8];

  private bool firstTime = true;
  void FirstTime()
  {
  this.gamestateHandler = Camera.main.GetComponent<GamestateHandler>();
  }
    
  void Update () {
    if (firstTime == true)
    {
      FirstTime();
      firstTime = false;
    }

    if (seeingStuff) {
      var screenPos = camera.WorldToScreenPoint(seenObject.transform.position);
      var diff = screenPos - new Vector3(400, 300, screenPos.z);
      var dist = diff.magnitude;

      // closer the target is to being in the center, the faster the danger goes up
      alertMultiplier = 1 - Mathf.Min(dist / maxAlertDist, 1);
      // A target 250 pixels from the centre gives a multiplier of 1 - 250/500 = 0.5, so danger
      // rises 10 per second, capped at maxDangerLevel.
      dangerLevel = Mathf.Min(maxDangerLevel, dangerLevel + 20 * Time.deltaTime * alertMultiplier);

    } else {
      // Without a sighting, danger falls one unit per second and never drops below zero; from the
      // default cap of 3 it takes three seconds.
      dangerLevel = Mathf.Max(0, dangerLevel - 1 * Time.deltaTime);
    }

    // only enable game over if the camera is intact
    if (dangerLevel >= alarmDangerLevel && !this.broken) {
			gamestateHandler.CameraSpottedPlayer();
		}
		seeingStuff = false;
  }
}
