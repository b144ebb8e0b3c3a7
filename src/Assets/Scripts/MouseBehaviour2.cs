/*
 * Drives a camera rig from the mouse: left-drag spins horizontal and vertical pivot transforms,
 * and right-drag moves a zoom transform along its local z. OnGUI sets the drag flag and applies
 * zoom at once, while Update reads that flag, rotates the pivots and lets released motion coast to
 * rest.
 */
using UnityEngine;

[System.Serializable]
public class MouseBehaviour2 : MonoBehaviour
{
	public float rotationSpeed = 10f;
	public float zoomSpeed = 1f;
	public float zoomOut = 3f;
	public float zoomIn = -2.5f;
	public float lerpSpeed = 1f;
	public Transform dummyZoom;
	public Transform dummyVRot;
	public Transform dummyHRot;
	Vector3 speed;
	/// <summary>
	/// Smoothed drag velocity, kept as momentum for after release.
	/// </summary>
	Vector3 avgSpeed;
	bool dragging = false;
	Vector3 targetSpeedX;
	
	// Use this for Mouse camera rotation
	void OnGUI(){
		Event e = Event.current;
		
		if(e!=null){
			if(e.type == EventType.MouseDrag){
				if(	e.button ==0)dragging = true;
				if(e.button == 1){
				float zoomDelta = Input.GetAxis ("Mouse Y") * zoomSpeed;
					// Shrinks the delta so local z stays within zoomIn..zoomOut; at z 2.8 with
					// delta 0.5, it becomes 0.2.
					if(zoomOut >= dummyZoom.transform.localPosition.z + zoomDelta){
					}else{
						zoomDelta = zoomOut - dummyZoom.transform.localPosition.z;
					}	
					if(zoomIn <= dummyZoom.transform.localPosition.z + zoomDelta){
					
					}else{
						zoomDelta = zoomIn - dummyZoom.transform.localPosition.z;
					}	
				dummyZoom.Translate (0, 0, zoomDelta);
				}
			}
		}
	}
	
    void Update(){
    
    	if(Input.GetMouseButton(0) && dragging ){

			speed = new Vector3(-Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"),0);
			avgSpeed = Vector3.Lerp(avgSpeed,speed,Time.deltaTime*5);
			
		}
		else{
			// On the first frame after release, the averaged speed becomes the coasting speed.
			if(dragging){
				speed = avgSpeed;
				dragging = false;		
			}
			float step = Time.deltaTime * lerpSpeed;
			speed = Vector3.Lerp(speed, Vector3.zero,step);
		}
		//Horizontal rotation
		dummyHRot.transform.Rotate(Camera.main.transform.up * speed.x * rotationSpeed, Space.World);
		//Vertical rotation
		Vector3 rotateX = Camera.main.transform.right * speed.y * rotationSpeed;
			// Limits the quaternion x component plus the converted step to 0.5 and -0.7 by
			// trimming the step.
			if(dummyVRot.transform.localRotation.x + getRadian(rotateX.x) <= 0.5f){
			}
			else{
				rotateX.x = rotateX.x - (getDegree(dummyVRot.transform.localRotation.x) + rotateX.x - getDegree(0.5f));
			}
			if(dummyVRot.transform.localRotation.x + getRadian(rotateX.x) >= -0.7f){
			}
			else{
				rotateX.x = rotateX.x - (getDegree(dummyVRot.transform.localRotation.x) + rotateX.x - getDegree(-0.7f));
			}
		dummyVRot.transform.Rotate(rotateX, Space.World);
    }
    public float getRadian(float degree){
    	return degree / 180 * Mathf.PI;
    }
    public float getDegree(float radian){
    	return radian /Mathf.PI * 180f;
    }
}
