/*
 * Moves a camera toward its target each physics step and re-acquires the tagged player when the
 * target is missing. A target named "CameraAnim" is followed in both position and rotation. Any
 * other target is followed at double rate, facing it from the Cam transform's horizontal position
 * at height 2.
 */
using System.Collections;
using System;
using UnityEngine;
[Serializable]
public class ShipCamera : MonoBehaviour
{
    public Transform target;
    public Transform Cam;

    public void FixedUpdate ()
    {
        if (target == null)
        {
            // This runs on every step while target is null, so many FindPlayer coroutines can be
            // waiting at once. Each checks target again before searching.
            StartCoroutine(FindPlayer());
        }
        else if (target.name == "CameraAnim")
        {
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 2);
            // The view is taken from Cam's x and z at a fixed height of 2. For example, with Cam
            // at (5, 9, 0) and the target at (5, 2, 10), the camera looks straight along +Z.
            Quaternion targetRotation = Quaternion.LookRotation(target.position - new Vector3(Cam.position.x, 2, Cam.position.z));
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 2);
        }
    }
    public IEnumerator FindPlayer ()
    {
        yield return new WaitForSeconds(2f);
        if (target == null)
        {
            // If no object is tagged "Player" when the wait ends, a later search tries again.
            GameObject found = GameObject.FindWithTag("Player");
            if (found) target = (Transform)found.GetComponent(typeof(Transform));
        }
    }
}
