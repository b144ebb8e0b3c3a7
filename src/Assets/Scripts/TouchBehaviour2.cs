/*
 * Turns touches above a bottom band into orbit and zoom of a camera rig. A one-finger drag rotates
 * dummyHRot about the camera's up axis and dummyVRot about its right axis within a vertical limit.
 * A two-finger pinch moves dummyZoom along z between zoomIn and zoomOut. GUITouchScroll controls
 * it through SetEnableTouch, SetFullscreenMode and ResetCamera.
 */
using UnityEngine;

[System.Serializable]
public class TouchBehaviour2 : MonoBehaviour
{
	public float rotationSpeed = 3f;
	public float zoomSpeed = 0.01f;
	public float zoomOut = 3f;
	public float zoomIn = -2.5f;
	public float rotateDown = 0.5f;
	public float rotateTop = -0.7f;
	public Transform dummyZoom;
	public Transform dummyVRot;
	public Transform dummyHRot;
	Vector3 speed;
	
	
	/// <summary>
	/// Height in pixels of the bottom band whose touches are ignored while the menu strip shows;
	/// fullscreen drops it to 0.
	/// </summary>
	private const int FULLSCREEN_OFF_AREA = 192;
	private const int FULLSCREEN_ON_AREA	= 0;
	
	private int nonTouchArea = FULLSCREEN_OFF_AREA;
	
	private bool bEnableTouch = true;
	
	void OnGUI(){
	}
	
	
	/// <summary>
	/// Touch y counts from the screen bottom, so y &lt;= nonTouchArea means the touch is inside the
	/// band and is rejected.
	/// </summary>
	public bool CheckTouchArea(Vector2 pos){
		bool result = false;
		
		if( pos.y <= nonTouchArea ){
			
		}else{
			result = true;
		}
		
		return result;
	}
	
	void Update(){
		
		if(!bEnableTouch)return;
		
		
		if(Input.touchCount > 0){
			
			if( CheckTouchArea( Input.GetTouch(0).position ) == false)return;
			
		    // 1本指のドラッグ操作
		    if(Input.GetTouch(0).phase == TouchPhase.Moved){
			   // Drag speed is a tenth of the first finger's pixel movement; a single finger that
			   // did not move this frame returns without rotating.
			   speed = new Vector3(-Input.GetTouch(0).deltaPosition.x*0.1f, Input.GetTouch(0).deltaPosition.y*0.1f, 0);	
			}else if(Input.touchCount == 1){
				return;
			}
			
			
			if(Input.touchCount == 1 || Input.touchCount == 0){
				
				//Horizontal rotation
				dummyHRot.transform.Rotate(Camera.main.transform.up * speed.x * rotationSpeed, Space.World);
				
				//Vertical rotation
				Vector3 rotateX = Camera.main.transform.right * speed.y * rotationSpeed;
				// If the vertical step would carry localRotation.x past rotateDown or below
				// rotateTop, the step is replaced by the degree difference to that limit.
				if(dummyVRot.transform.localRotation.x + getRadian(rotateX.x) <= rotateDown){
				}else{
					rotateX.x = -(getDegree(dummyVRot.transform.localRotation.x) - getDegree(rotateDown));
				}
				if(dummyVRot.transform.localRotation.x + getRadian(rotateX.x) >= rotateTop){
				}else{
					rotateX.x = -(getDegree(dummyVRot.transform.localRotation.x) - getDegree(rotateTop));
				}
				
				dummyVRot.transform.Rotate(rotateX, Space.World);
				
			}else{
				
			   // 2本指のピンチ操作
			   if(Input.touchCount == 2){
			    speed = Vector3.zero;
			    // ピンチイン ピンチアウト操作
			    Touch touch0 =  Input.GetTouch(0);
				
				Touch touch1 =  Input.GetTouch(1);
				
				// delta is the change in finger spacing this frame; spreading the fingers by 100
				// pixels gives a zoomDelta of -1 at zoomSpeed 0.01.
				Vector2 curDist = touch0.position - touch1.position;
				Vector2 prevDist = (touch0.position - touch0.deltaPosition) - (touch1.position - touch1.deltaPosition);
		
				float delta = curDist.magnitude - prevDist.magnitude;
				
				float zoomPos = dummyZoom.localPosition.z;
				float zoomDelta = -delta * zoomSpeed;
			
				// Adding translation range on the Z axis.
				if(zoomPos + zoomDelta < zoomIn ||
						zoomPos + zoomDelta > zoomOut ){
					
					// An out-of-range step moves exactly to the limit: from z -2 with zoomDelta
					// -1, the result -3 is below zoomIn -2.5, so the move is -0.5.
					if(zoomPos + zoomDelta < zoomIn){
						dummyZoom.Translate (0, 0, -(zoomPos - zoomIn));
						
					}else if(zoomPos + zoomDelta > zoomOut){
						dummyZoom.Translate (0, 0, -(zoomPos - zoomOut));
					}
				}else{
					dummyZoom.Translate (0, 0, zoomDelta);
				}
	
			   }
		    }
		    
		}
    }
    /// <summary>
    /// Converts degrees to radians, so 90 gives Mathf.PI/2.
    /// </summary>
    public float getRadian(float degree){
    	return degree / 180 * Mathf.PI;
    }
    
    public float getDegree(float radian){
    	return radian /Mathf.PI * 180f;
    }
    
    public void ResetCamera(){
    	// Vector2.zero converts to a zero Vector3, so the zoom pivot returns to the world origin
    	// and both rotation pivots to identity.
    	dummyZoom.transform.position	= Vector2.zero;
    	dummyVRot.transform.rotation	= Quaternion.identity;
    	dummyHRot.transform.rotation	= Quaternion.identity;
    }
    
    public void SetEnableTouch(bool b){
    	bEnableTouch = b;
    }
    
    public void SetFullscreenMode(bool b){
    	if(b){
    		nonTouchArea = FULLSCREEN_ON_AREA;		
    	}else{
    		nonTouchArea = FULLSCREEN_OFF_AREA;
    	}
    }
}
