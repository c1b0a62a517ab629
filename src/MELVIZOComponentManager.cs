using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MELVIZOInputNetwork))]
[ExecuteInEditMode]
public class MELVIZOComponentManager : MELVIZODisplay{
	public static bool firstInstance = false;
	public float screenWidth = 480;//support for older devices
	public float screenHeight = 800;//support for older devices
	public float currentScreenWidth;
	public float currentScreenHeight;
	public float scaleFromHeight = 1.0f;
	public float scaleFromWidth = 1.0f;
	public MELVIZOCamera cameraCache;
	public List<MELVIZOSprite> spritesList = new List<MELVIZOSprite>();
	public bool hasAtlasedSprites = false;//use this to prevent an atlas from being created multiple times
	public Texture2D spriteAtlasTexture;//reference to aggregated texture
	public Material spriteAtlasMaterial;
	public int spriteAtlasMaxSize = 2048;
	public MELVIZOInputNetwork inputNetwork;//reference to MELVIZOInputNetwork which must be located on same game object as the script

	private void Awake(){
		if(cameraCache != null) cameraCache.gameObject.active = false;//don't render anything until we know the game is ready to display graphics - activated in OnApplicationReady
		if(Application.isPlaying){
			if(!firstInstance){
				DontDestroyOnLoad(this);
				firstInstance = true;
			}else{
				Destroy(this.gameObject);
			}
		}
	}

	public void Start(){
		if(hasBeenCreated){
			currentScreenWidth = Screen.width;
			currentScreenHeight = Screen.height;
			Invalidate();
			if(Application.isPlaying){
				EventManager.gameEvent += new EventManager.GameEventHandler (this.OnGameEvent);
			}
		}else{
			create();//this should only first be called when in design mode
		}
	}

	private void OnDestroy(){
		EventManager.gameEvent -= new EventManager.GameEventHandler (this.OnGameEvent);
	}

	public override void create(){
		if(!hasBeenCreated){
			base.create();
			gameObject.name = "MELVIZOComponentManager";
			inputNetwork = gameObject.GetComponent<MELVIZOInputNetwork>();
			inputNetwork.componentManager = this;//reference to MELVIZOComponentManager
			//the input networks sends touch and mouse positions back in the updated scale - MELVIZOComponentManager scale is irrelevant
			useScalingFromHeight = false;
			currentScreenWidth = screenWidth;
			currentScreenHeight = screenHeight;

			GameObject go = new GameObject("MELVIZOCamera");
			cameraCache = go.AddComponent<MELVIZOCamera>();
			cameraCache.componentManager = this;
			cameraCache.create();
			hasBeenCreated = true;
			Invalidate();
		}
	}

	public void OnApplicationReady(){
		//game framework provides a API which allows all parts of the game to initialize - do this from controller on complete
		SetActivation(false, true);
		cameraCache.gameObject.active = true;
	}

	//handle game event - refresh the layout when the orientation changes
	public void OnGameEvent(EventForGame eventFromGame){
		if(eventFromGame.eventType == Constants.GameEvents.ORIENTATION_CHANGE){
			currentScreenWidth = Screen.width;
			currentScreenHeight = Screen.height;
			Invalidate();
		}
	}

	//force Invalidation - needs to if descendants have been added to the play field
	public void ResetScreenDimensions(){
		currentScreenWidth = Screen.width;
		currentScreenHeight = Screen.height;
		Invalidate();
	}

	//scale objects to fit screen size - use if stretching resolution isn't an issue, for instance when displaying a simple video or background image
	public void ResetOriginalDimensions(){
		currentScreenWidth = screenWidth;
		currentScreenHeight = screenHeight;
		Invalidate();
	}

	public override void Invalidate(){
		//needs to overide the default invalidation - invalidate self, then all descendants - twice
		useScalingFromHeight = false;
		useScalingFromWidth = false;
		useFloodScreen = false;
		scaleFromHeight = currentScreenHeight / screenHeight;
		scaleFromHeight = scaleFromHeight > 1 ? 1 : scaleFromHeight;
		scaleFromWidth = currentScreenWidth / screenWidth;
		scaleFromWidth = scaleFromWidth > 1 ? 1 : scaleFromWidth;
		if(scaleFromHeight < .5f){
			scaleFromHeight = .5f;
		}
		setDimensions(currentScreenWidth, currentScreenHeight);

		cameraCache.Invalidate();
		int i = 0;
		base.Invalidate();
		for( ; i < displayList.Count; i++){//descendants
			displayList[i].Invalidate();
		}
		calculatedDisplayListRect();
		base.Invalidate();
		for(i = 0; i < displayList.Count; i++){
			displayList[i].Invalidate();
		}
		calculatedDisplayListRect();
	}

	//-------------------- SPRITE ATLAS --------------------

	//you need to fetch all discendants - and all descendants of descendants - a slow iteration, only call this once before use please
	public void GetAllSprites(){
		spritesList.Clear();
		int i = 0;
		for( ; i < displayList.Count; i++){//descendants
			displayList[i].RegisterSpriteForAtlas();
		}
	}

	public void AddSpriteAtlas(){
		if(hasAtlasedSprites){
			Debug.Log("sprites have already been atlased - remove atlas first");
			return;
		}
		if(spritesList.Count == 0){
			Debug.Log("AddSpriteAtlas called but spritesList.Count == 0 , try calling GetAllSprites() first");
			return;
		}else{
			int i;
			Texture2D[] atlasedSprites = new Texture2D[spritesList.Count];
			for(i = 0; i < spritesList.Count; i++){
				atlasedSprites[i] = spritesList[i].texture;
			}
			Rect[] spriteCoordinates = spriteAtlasTexture.PackTextures(atlasedSprites, 10, spriteAtlasMaxSize);//increase padding - startup screens turned out over-sized
			spriteAtlasTexture.Apply();
			if(spriteCoordinates != null){
				for(i = 0; i < spritesList.Count; i++){
					spritesList[i].rendererCache.sharedMaterial = spriteAtlasMaterial;
					spritesList[i].atlasUVRect = spriteCoordinates[i];
					spritesList[i].Invalidate();
				}
				hasAtlasedSprites = true;
			}else{
				Debug.Log("packing textures failed!");
			}
		}
	}

	public void RemoveSpriteAtlas(){
		if(!hasAtlasedSprites){
			Debug.Log("no sprite atlasing found");
			return;
		}else{
			int i = 0;
			MELVIZOSprite s;
			for( ; i < spritesList.Count; i++){
				s = spritesList[i];
				s.atlasUVRect = new Rect(0,0,1,1);
				s.rendererCache.sharedMaterial = s.material;
			}
			hasAtlasedSprites = false;
		}
	}
}
