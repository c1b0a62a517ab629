using UnityEngine;

public class MELVIZOCamera : MonoBehaviour {
	public static bool firstInstance = false;
	public Camera GUICamera;
	public bool hasBeenCreated;
	public MELVIZOComponentManager componentManager;
	public MELVIZOCamera() : base(){
	}
	
	private void Awake(){
		//use only one for now - no support for multiple cameras (can be built but don't need for this game)
		if(Application.isPlaying){
			if(!firstInstance){
				DontDestroyOnLoad(this);
				firstInstance = true;
			}else{
				Destroy(this.gameObject);
			}
		}
	}
	
	public void create(){
		if(!hasBeenCreated){
			transform.position = new Vector3(0, 0, -100f);//make sure we see 3d scene
			GUICamera = gameObject.AddComponent<Camera>();
			GUICamera.clearFlags = CameraClearFlags.Depth;//draw as overlay
			GUICamera.cullingMask = 1 << LayerMask.NameToLayer("OrthographicRendered");//set the cullingMask to only render MELVIZO
			Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("OrthographicRendered"));//make sure camera doesn't render MELVIZO
			GUICamera.orthographic = true;
			GUICamera.nearClipPlane = .01f;
			GUICamera.depth = 1;//draw over scene
			Invalidate();
			hasBeenCreated = true;
		}
	}
		
	public void Invalidate(){
		GUICamera.orthographicSize = Screen.height/2;
		//component has changed orientation and/or screen resolution, refresh our pixel based cameras
		GUICamera.ResetAspect();
	}
}
