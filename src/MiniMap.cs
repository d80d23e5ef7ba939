/*
 * Drives an overhead minimap: each frame a map camera follows CamPivot from height 100 with its
 * yaw, and two markers show Objective and Challenge either in place or as arrows at MapRadius.
 * OnGUI draws Tex through Mat, whose alpha Update sets from transparency. ExecuteInEditMode makes
 * Update run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class MiniMap : MonoBehaviour
{
	public Transform CamPivot;
	public Transform MapCam;
	public float transparency;
	public Texture Tex;
	public Material Mat;
	public float Size;
	public float PosX;
	public float PosY;
	public Vector3 Objective;
	public Vector3 Challenge;
	public GameObject Marker;
	public GameObject ChallengeMarker;
	public Texture MarkerTex;
	public Texture ArrowTex;
	public float MapRadius;
	public bool ChallengeActive;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		MapCam.position = (new Vector3(CamPivot.position.x, 100, CamPivot.position.z));
		Vector3 localEulerAngles = MapCam.localEulerAngles;
		localEulerAngles.y = CamPivot.localEulerAngles.y;
		MapCam.localEulerAngles = localEulerAngles;
		Color color = Mat.color;
		color.a = transparency;
		Mat.color = color;
		// Distance is measured from height 11 under the camera, with Objective's own height
		// included. Example: camera over (0, 0), Objective (30, 11, 40), MapRadius 10 gives
		// distance 50 > 10, so the marker faces (0.6, 0, 0.8) and moves to (6, 11, 8).
		if (Vector3.Distance(new Vector3(MapCam.position.x, 11, MapCam.position.z), Objective) > MapRadius)
		{
			Marker.transform.position = new Vector3(MapCam.position.x, 11, MapCam.position.z);
			Marker.transform.LookAt(Objective);
			Marker.transform.position = Marker.transform.position + Marker.transform.forward * MapRadius;
			// sharedMaterial changes the material asset itself, so every renderer using it gets
			// this texture.
			Marker.GetComponent<Renderer>().sharedMaterial.mainTexture = ArrowTex;
		}
		else
		{
			Marker.transform.position = Objective;
			Vector3 markerAngles = Marker.transform.localEulerAngles;
			markerAngles.y = MapCam.localEulerAngles.y;
			Marker.transform.localEulerAngles = markerAngles;
			Marker.GetComponent<Renderer>().sharedMaterial.mainTexture = MarkerTex;
		}
		if (Vector3.Distance(new Vector3(MapCam.position.x, 11, MapCam.position.z), Challenge) > MapRadius)
		{
			ChallengeMarker.transform.position = new Vector3(MapCam.position.x, 11, MapCam.position.z);
			ChallengeMarker.transform.LookAt(Challenge);
			ChallengeMarker.transform.position = ChallengeMarker.transform.position + ChallengeMarker.transform.forward * MapRadius;
			ChallengeMarker.GetComponent<Renderer>().sharedMaterial.mainTexture = ArrowTex;
		}
		else
		{
			ChallengeMarker.transform.position = Challenge;
			Vector3 markerAngles = ChallengeMarker.transform.localEulerAngles;
			markerAngles.y = MapCam.localEulerAngles.y;
			ChallengeMarker.transform.localEulerAngles = markerAngles;
			ChallengeMarker.GetComponent<Renderer>().sharedMaterial.mainTexture = MarkerTex;
		}
		// ChallengeActive only hides the renderer; the challenge marker is still positioned every
		// frame.
		if (ChallengeActive)
		{
			ChallengeMarker.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			ChallengeMarker.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint))
		{
			// PosX and PosY are screen fractions; the width is Screen.width / 1.9 × Size, so at
			// 1920 × 1080 and Size 0.3 the map is about 303 × 324 pixels.
			Graphics.DrawTexture(new Rect(Screen.width * PosX, Screen.height * PosY, Screen.width / 1.9f * Size, Screen.height * Size), Tex, Mat);
		}
	}
}
