/*
 * Builds a logo animation out of 70 clones of one block. Awake clones the block, records each
 * clone's target cell in a 14 by 5 grid split into four colour groups, and then packs the same
 * clones into a 4×4×4 cube with six hidden blocks on the axes. Prep sets the camera and the fade
 * materials to their starting state. Animate1 then starts a chain in which each step's HOTween
 * OnComplete callback calls the next, through Animate6. Blocks fly outward and shrink while the
 * parent spins, snap into the grid, the flat logo grows in, text and a black plane fade in, and
 * the scene controller's Outro runs. Colour tweens act on four shared materials, so one tween
 * recolours a whole group.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Expects block, logo2D, fadePlane, fadeText and sceneController to be assigned in the Inspector.
/// Awake dereferences block and logo2D at once, and the later steps use the rest.
/// </summary>
public class BribeTroLogoSquares : MonoBehaviour {
	/// <summary>
	/// Template for every item. It needs a renderer, and each clone is searched for a
	/// TrailRenderer. setUpStartValues deactivates it once all clones exist.
	/// </summary>
	public GameObject block;
	
	/// <summary>
	/// Gap plus edge, 0.2 + 1 = 1.2, is the distance between neighbouring block centres in both the
	/// cube and the grid layout.
	/// </summary>
	private float blockSpacer = .2f;
	private float blockDimension = 1f;
	
	/// <summary>
	/// Cube slots are 4 × 4 × 4 = 64. Adding the six axis blocks must give exactly the 70 items
	/// setUpEndValues creates, or setUpStartValues indexes past the array.
	/// </summary>
	private int XYZUnitCount = 4;
	private int XUnitCount = 4;
	
	/// <summary>
	/// First cube coordinate on each axis, -(1.2 × 4 / 2 - 0.5) = -1.9, so the slots sit at -1.9,
	/// -0.7, 0.5 and 1.7.
	/// </summary>
	private float offsetXYZ;
	private float offsetX;
	private float incrementXYZ;
	
	/// <summary>
	/// Created at the world origin and never moved. It is used only to get the direction from the
	/// origin to each block.
	/// </summary>
	private GameObject dummy;
	/// <summary>
	/// One material per colour group. Every item in a group references the same instance.
	/// </summary>
	private Material mat1, mat2, mat3, mat4; 
	
	private Color color1, color2, color3, color4;
	
	/// <summary>
	/// Flat logo, kept at zero height until Animate3 scales it up.
	/// </summary>
	public Transform logo2D;
	
	/// <summary>
	/// Both fade objects are driven through sharedMaterial, so any other renderer using those
	/// materials changes with them.
	/// </summary>
	public GameObject fadePlane;
	public GameObject fadeText;
	/// <summary>
	/// Public, but setUpEndValues replaces it with a new array of 70, so anything assigned in the
	/// Inspector is dropped.
	/// </summary>
	public LogoSquareItem[] items;
	
	/// <summary>
	/// How far each block is pushed away from the origin, in world units, during Animate1.
	/// </summary>
	private float outAnimateDistance = 5f;
	
    /// <summary>
    /// Transparent and opaque black, used as the start and end colours of the fade plane.
    /// </summary>
    private Color FadeOut = new Color(0f,0f,0f,0f);
    private Color FadeIn = new Color(0f,0f,0f,1f);

    /// <summary>
    /// Both are copies of the text material colour taken in Prep. FadeInText keeps the original
    /// alpha and FadeOutText has alpha 0. Animate4 tweens to FadeInText, so Prep must run before
    /// the chain reaches that step.
    /// </summary>
    private Color FadeOutText;
    private Color FadeInText;
	
	/// <summary>
	/// Its Outro is the last call of the chain.
	/// </summary>
	public Scene_0_Controller sceneController;

	
	
	/// <summary>
	/// Order matters here. The offsets and incrementXYZ must exist before setUpEndValues scales the
	/// grid positions. setUpEndValues must create items and the four materials before
	/// setUpStartValues positions and recolours them.
	/// </summary>
	void Awake () {
	
		dummy = new GameObject();

		// Zero Y scale hides the flat logo until Animate3 tweens it to full size.
		logo2D.localScale = new Vector3(1f,0f,1f);
		
		// Read before the four materials are copied, so setUpStartValues can return every group to
		// the template's colour.
		defaultBlockColor = block.renderer.material.color;
		
		offsetXYZ = -( ( ( blockDimension + blockSpacer ) * XYZUnitCount ) / 2f - blockDimension/2f ) ;
		offsetX = -( ( ( blockDimension + blockSpacer ) * XUnitCount ) / 2f - blockDimension/2f ) ;
		incrementXYZ = blockDimension + blockSpacer;
		
		setUpEndValues();
		setUpStartValues();
	}
	
	/// <summary>
	/// Puts all 70 items into the opening layout and resets the materials, the template and the
	/// logo. count walks items in the same order setUpEndValues filled them, so items 0–63 form the
	/// cube and 64–69 are the axis blocks.
	/// </summary>
	private void setUpStartValues() {
		float tx = offsetX,
			  ty = offsetXYZ,
			  tz = offsetXYZ;
		
		
		int count = 0;
		// Zero trail time means a trail draws nothing yet. Animate1 raises it to 0.8 only after
		// the camera move.
		for (int i=0;i<items.Length;i++) {
			if (items[i].hasTrail) items[i].trail.time = 0;
		}
		
		// Item 1 has an odd index, so it keeps its trail. The change is made through
		// sharedMaterial, so it reaches every trail using that material, not just item 1's.
		items[1].trail.sharedMaterial.mainTexture = oldParticle;
		
		// i steps z, j steps y and k steps x, with x changing fastest. Item 0 lands at (-1.9,
		// -1.9, -1.9), item 1 at (-0.7, -1.9, -1.9), item 4 at (-1.9, -0.7, -1.9) and item 16 at z
		// = -0.7.
		for (int i = 0; i < XYZUnitCount; i++) {
			for (int j = 0; j < XYZUnitCount; j++) {
				for (int k = 0; k < XUnitCount; k ++) {
					// True when any index is on a cube face. Only the 2 × 2 × 2 = 8 interior slots
					// fail it, so up to 56 shell blocks can enable a trail.
					if (k == 0 || k == (XUnitCount-1) || j == 0 || j == (XYZUnitCount-1) || i == 0 || i ==(XYZUnitCount-1)) {
						if (items[count].hasTrail) {
							items[count].trail.enabled = true;
						}
					}
					
					// This is a world position. Animate1 reads it back when computing fly-out
					// targets.
					items[count].target.transform.position = new Vector3(tx,ty,tz);
					count++;
					
					tx += incrementXYZ;
				}
				ty += incrementXYZ;
				// X restarts at the first column for each new row, and Y restarts below for each
				// new layer.
				tx = offsetX;
			}
			tz += incrementXYZ;
			
			tx = offsetX;
			ty = offsetXYZ;
		}
		
		// offsetXYZ - 1.2 = -3.1, one step beyond the cube face. Items 64–69 sit at z = ∓3.1, y =
		// ∓3.1 and x = ∓3.1 on the axes. Their renderers stay off until Animate3.
		items[count].target.transform.position = new Vector3(0f,0f,(offsetXYZ - ( blockDimension + blockSpacer ) )); items[count].target.renderer.enabled = false; count++;
		items[count].target.transform.position = new Vector3(0f,0f,(offsetXYZ - ( blockDimension + blockSpacer ) )*-1 ); items[count].target.renderer.enabled = false; count++;
		
		items[count].target.transform.position = new Vector3(  0f , offsetXYZ - ( blockDimension + blockSpacer ) , 0f ); items[count].target.renderer.enabled = false; count++;
		items[count].target.transform.position = new Vector3(0f,(offsetXYZ - ( blockDimension + blockSpacer ) )*-1 ,0f); items[count].target.renderer.enabled = false; count++;
		
		items[count].target.transform.position = new Vector3( (offsetXYZ - ( blockDimension + blockSpacer ) ) ,0f ,0f); items[count].target.renderer.enabled = false; count++;
		items[count].target.transform.position = new Vector3((offsetXYZ - ( blockDimension + blockSpacer ) )*-1 ,0f ,0f); items[count].target.renderer.enabled = false; count++;
		
		// All four groups start in the template's colour. They only diverge in Animate3.
		mat1.color = defaultBlockColor;
		mat2.color = defaultBlockColor;
		mat3.color = defaultBlockColor;
		mat4.color = defaultBlockColor;
		
		// Deactivated after cloning, so the clones made earlier stay active while the template
		// itself is hidden.
		block.active = false;
		
		logo2D.localScale = new Vector3(1f,0f,1f);
		// Puts the logo back at the origin. Animate3 later lifts it to y = 4.5.
		logo2D.position = Vector3.zero;
		
	}

	/// <summary>
	/// Template material colour captured in Awake and restored to all four materials in
	/// setUpStartValues.
	/// </summary>
	private Color defaultBlockColor;
	/// <summary>
	/// The trail material's texture is oldParticle at start and is switched to newParticle when
	/// Animate2 begins.
	/// </summary>
	public Texture2D oldParticle;
	public Texture2D newParticle;

	/// <summary>
	/// Must run before Animate1. It raises the camera to y = 20, clears the fade plane and hides
	/// the text while remembering its full colour.
	/// </summary>
	public void Prep() {
		Camera.main.transform.position = new Vector3(0f,20f,-23.6f);
		
		// Alpha 0 makes the plane invisible until Animate5 tweens it to opaque black.
		fadePlane.renderer.sharedMaterial.color = FadeOut;

        // Both copies start from the same colour. Only FadeOutText then loses its alpha, so
        // FadeInText keeps the visible value to fade back to.
        FadeOutText = fadeText.renderer.sharedMaterial.color;
        FadeInText = fadeText.renderer.sharedMaterial.color;

		FadeOutText.a = 0f;

        fadeText.renderer.sharedMaterial.color = FadeOutText;
	}
	
	/// <summary>
	/// Starts the chain. The camera drops in 0.8 s, the block tweens wait those same 0.8 s, and the
	/// parent's 2.4 s spin calls Animate2 when it finishes.
	/// </summary>
	public void Animate1() {
		
		// Moves the camera from Prep's y = 20 down to y = 1 at the same distance.
		HOTween.To( Camera.main.transform , .8f , new TweenParms().Prop( "position" , new Vector3(0f,1f,-23.6f) ) );
		
		for (int i=0;i<items.Length;i++) {
			// Trail length grows from 0 to 0.8 in 0.1 s, starting when the blocks begin to fly
			// out.
			if (items[i].hasTrail) HOTween.To( items[i].trail , .1f , new TweenParms().Prop( "time" , .8f).Delay(.8f) );
			
			// The dummy's forward becomes the unit direction from the origin to this block. Every
			// start position is off the origin, so the direction is always defined.
			dummy.transform.LookAt( items[i].target.transform );
			
			// Example: item 0 at (-1.9, -1.9, -1.9) has direction (-0.577, -0.577, -0.577). Five
			// units along it gives about (-4.79, -4.79, -4.79). The axis block at (0, 0, -3.1)
			// goes to (0, 0, -8.1).
			Vector3 t = items[i].target.transform.position + (dummy.transform.forward * outAnimateDistance) ;
			
			// Each block moves out, tumbles to a random rotation and shrinks to zero over 1.5 s.
			// Starting after the 0.8 s delay, it ends at 2.3 s, just before the 2.4 s spin
			// completes.
			HOTween.To( items[i].target.transform , 1.5f , new TweenParms().Prop( "localPosition" , t).Prop( "localRotation" , Random.rotation ).Prop( "localScale" , new Vector3(0f,0f,0f)  ).Ease( EaseType.EaseOutBack ).Delay(.8f) );
			
		}
		
		// Fixed colour that all four groups blend towards during the spin.
		Color c = new Color( .60784316f , .05882353f , .95686275f );
		
		// These 3 s tweens last longer than the 2.4 s spin that triggers Animate2, which starts
		// its own colour tweens on the same materials.
		HOTween.To( mat1 , 3f , new TweenParms().Prop( "color" , c ) );
		HOTween.To( mat2 , 3f , new TweenParms().Prop( "color" , c ) );
		HOTween.To( mat3 , 3f , new TweenParms().Prop( "color" , c ) );
		HOTween.To( mat4 , 3f , new TweenParms().Prop( "color" , c ) );
		
		// The true flag makes the rotation relative, adding (15, 720, 30) degrees to the current
		// angles at linear speed. Completion hands over to Animate2.
		HOTween.To( transform , 2.4f , new TweenParms().Prop( "rotation" , new Vector3(15f,720f,30f) , true  ).OnComplete( Animate2 ).Ease( EaseType.Linear ));
	}
	
	/// <summary>
	/// Reassembles the blocks into the flat grid while the camera bounces and the parent swings
	/// back.
	/// </summary>
	private void Animate2() {
		items[1].trail.sharedMaterial.mainTexture = newParticle;
		
		// Two yoyo loops of 0.25 s take the camera from y = 1 down to -1 and back again, 0.5 s in
		// all.
		HOTween.To( Camera.main.transform , .25f , new TweenParms().Prop( "position" , new Vector3(0f,-1f,-23.6f) ).Loops( 2 , LoopType.Yoyo ) );
		
		for (int i=0;i<items.Length;i++) {
			// Each block returns to its grid position, upright and at unit scale. EaseInBack pulls
			// it slightly back before it lands, and it arrives in the same 0.5 s as the parent's
			// rotation.
			HOTween.To( items[i].target.transform , .5f , new TweenParms().Prop( "localPosition" , items[i].positionFinal ).Prop( "localRotation" , Quaternion.identity ).Prop( "localScale" , new Vector3(1f,1f,1f)  ).Ease( EaseType.EaseInBack ) );
			
			// Trails shrink back to 0.1 s so they fade as the blocks settle.
			if (items[i].hasTrail) HOTween.To( items[i].trail , .45f , new TweenParms().Prop( "time" , .1f ) );
			
			
		}
		
		// All groups get color1 here. The distinct group colours are applied in Animate3.
		HOTween.To( mat1 , .5f , new TweenParms().Prop( "color" , color1 ) );
		HOTween.To( mat2 , .5f , new TweenParms().Prop( "color" , color1 ) );
		HOTween.To( mat3 , .5f , new TweenParms().Prop( "color" , color1 ) );
		HOTween.To( mat4 , .5f , new TweenParms().Prop( "color" , color1 ) );
		
		// Added to Animate1's offset, the total is (0, 1080, 0), whole turns only, so the tilt
		// cancels. EaseOutBack with overshoot 2.2 swings past before settling.
		HOTween.To( transform , .5f , new TweenParms().Prop( "rotation" , new Vector3(-15f,360f,-30f) , true  ).Ease( EaseType.EaseOutBack , 2.2f ) .OnComplete( Animate3 ));
	}
	
	/// <summary>
	/// Reveals the hidden blocks, raises the logo and gives every group its own colour while the
	/// parent makes one full turn about X.
	/// </summary>
	private void Animate3() {
		
		// These are indices 63–69. They include the six axis blocks hidden in setUpStartValues,
		// now sitting at their grid positions.
		for (int i=items.Length - 7;i<items.Length;i++) {
			items[i].target.renderer.enabled = true;
		}
		
		// Restores full Y scale. The next tween lifts the logo above the grid at the same 0.25 s
		// pace.
		HOTween.To( logo2D , .25f , new TweenParms().Prop( "localScale" , new Vector3(1f,1f,1f)  ) );
		HOTween.To( logo2D , .25f , new TweenParms().Prop( "position" , new Vector3(0f,4.5f,0f)  ) );
		
		// A relative 360° about X ends at the orientation it started from. Its completion calls
		// Animate4.
		HOTween.To( transform , .3f , new TweenParms().Prop( "rotation" , new Vector3(360f,0f,0f) , true  ).OnComplete( Animate4 ) );
		
		// Each material goes to its own group colour, set in setUpEndValues.
		HOTween.To( mat1 , .3f , new TweenParms().Prop( "color" , color1 ) );
		HOTween.To( mat2 , .3f , new TweenParms().Prop( "color" , color2 ) );
		HOTween.To( mat3 , .3f , new TweenParms().Prop( "color" , color3 ) );
		HOTween.To( mat4 , .3f , new TweenParms().Prop( "color" , color4 ) );
	}
	
	/// <summary>
	/// Fades the text to the full colour captured in Prep, then calls Animate5.
	/// </summary>
	private void Animate4() {
		HOTween.To( fadeText.renderer.sharedMaterial , .5f , new TweenParms().Prop( "color" , FadeInText ).OnComplete( Animate5 ) );
	}
	
	/// <summary>
	/// Fades the plane to opaque black over the scene, then calls Animate6.
	/// </summary>
	private void Animate5() {
		HOTween.To( fadePlane.renderer.sharedMaterial , .5f , new TweenParms().Prop( "color" , FadeIn ).OnComplete( Animate6 ) );
	}
	
	/// <summary>
	/// Final step of the chain, reached about 4.2 s after Animate1 if every tween runs to
	/// completion.
	/// </summary>
	private void Animate6() {
		sceneController.Outro();
		
	}
	
	
	/// <summary>
	/// Creates the 70 clones and gives each a grid cell, then converts the cells to world units.
	/// Clones are created row by row, y from 0 to 4 and x from 0 to 13. Every other method depends
	/// on this index order.
	/// </summary>
	private void setUpEndValues() {
		int count = 0;
		
		// 14 columns × 5 rows. The count of blocks below must match exactly, since count is never
		// checked against the length.
		items = new LogoSquareItem[70];
		float r,g,b;
		
		// The four group colours that Animate3 applies. color4 is plain white.
		r = 0f;
		g = .43529412f;
		b = .05490196f;
		color1 = new Color( r , g , b );
		
		r = 0f;
		g = .75686276f;
		b = .09411765f;
		color2 = new Color( r , g , b );
		
		r = .1764706f;
		g = 1f;
		b = 0f;
		color3 = new Color( r , g , b );
		
		color4 = new Color( 1f , 1f , 1f );
		
		// Each is a separate copy of the template material, so the four groups can be tweened
		// independently.
		mat1 = new Material(block.renderer.material );
		mat2 = new Material(block.renderer.material );
		mat3 = new Material(block.renderer.material );
		mat4 = new Material(block.renderer.material );
		
		LogoSquareItem tmp;
		
		// Every block follows this pattern. It is cloned at the origin and parented here so the
		// parent's rotations carry it. Its group material is assigned, and it stores an integer
		// column and row that the final loop converts to world units.
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(0f,0f,0f);
		items[count] = tmp;
		count++;
		
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(1f,0f,0f);
		items[count] = tmp;
		count++;
		
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(2f,0f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(3f,0f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(4f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(5f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(6f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(7f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(8f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(9f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(10f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(11f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(12f,0f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(13f,0f,0f);
		items[count] = tmp;
		count++;
		
		
		
		// Second row, y = 1. From here on the rows mix all four groups.
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(0f,1f,0f);
		items[count] = tmp;
		count++;

		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(1f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(2f,1f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(3f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(4f,1f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(5f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(6f,1f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(7f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(8f,1f,0f);
		items[count] = tmp;
		count++;
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(9f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(10f,1f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(11f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(12f,1f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(13f,1f,0f);
		items[count] = tmp;
		count++;
		
		
		
		// Third row, y = 2. This is the only row that uses mat3.
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(0f,2f,0f);
		items[count] = tmp;
		count++;

		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color3;
		tmp.target.renderer.material = mat3;
		tmp.positionFinal = new Vector3(1f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(2f,2f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(3f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(4f,2f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color3;
		tmp.target.renderer.material = mat3;
		tmp.positionFinal = new Vector3(5f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color3;
		tmp.target.renderer.material = mat3;
		tmp.positionFinal = new Vector3(6f,2f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color3;
		tmp.target.renderer.material = mat3;
		tmp.positionFinal = new Vector3(7f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(8f,2f,0f);
		items[count] = tmp;
		count++;
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(9f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(10f,2f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(11f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color3;
		tmp.target.renderer.material = mat3;
		tmp.positionFinal = new Vector3(12f,2f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(13f,2f,0f);
		items[count] = tmp;
		count++;
		
		
		
		// Fourth row, y = 3.
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(0f,3f,0f);
		items[count] = tmp;
		count++;

		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(1f,3f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(2f,3f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(3f,3f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(4f,3f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(5f,3f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(6f,3f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(7f,3f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(8f,3f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(9f,3f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(10f,3f,0f);
		items[count] = tmp;
		count++;
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color2;
		tmp.target.renderer.material = mat2;
		tmp.positionFinal = new Vector3(11f,3f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(12f,3f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(13f,3f,0f);
		items[count] = tmp;
		count++;
		
		
		
		// Last row, y = 4. Its final block is index 69, which fills the array.
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(0f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(1f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(2f,4f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(3f,4f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(4f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(5f,4f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(6f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(7f,4f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(8f,4f,0f);
		items[count] = tmp;
		count++;
		
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(9f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(10f,4f,0f);
		items[count] = tmp;
		count++;
		
		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color4;
		tmp.target.renderer.material = mat4;
		tmp.positionFinal = new Vector3(11f,4f,0f);
		items[count] = tmp;
		count++;

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(12f,4f,0f);
		items[count] = tmp;
		count++;
		

		tmp = new LogoSquareItem();
		tmp.target = Instantiate( block , Vector3.zero , Quaternion.identity ) as GameObject;
		tmp.target.transform.parent = transform;
		tmp.color = color1;
		tmp.target.renderer.material = mat1;
		tmp.positionFinal = new Vector3(13f,4f,0f);
		items[count] = tmp;
		count++;
		
		for (int i=0;i<items.Length;i++) {
			// Each block is searched for its own TrailRenderer.
			items[i].trail = items[i].target.gameObject.GetComponent<TrailRenderer>();
			// Blocks with even indices lose their trail, so only odd indices can streak. Destroy
			// takes effect at the end of the frame. hasTrail is false for these blocks, and every
			// other method checks it before touching trail.
			if( i % 2  == 0  ) {
				Destroy( items[i].trail );
				items[i].hasTrail = false;
			}
			
			// Column to world X: x × 1.2 - (1.2 × 14 / 2 - 0.5). Column 0 lands at -7.9 and column
			// 13 at 15.6 - 7.9 = 7.7.
			items[i].positionFinal.x *= incrementXYZ;
			items[i].positionFinal.x -= ( (blockDimension + blockSpacer) * 14 / 2f - blockDimension/2f );
			
			// Row numbers grow downward: y × -1.2 + (1.2 × 5 / 2 - 0.5). Row 0 sits at 2.5 and row
			// 4 at -4.8 + 2.5 = -2.3.
			items[i].positionFinal.y *= -incrementXYZ;
			items[i].positionFinal.y += ( (blockDimension + blockSpacer) * 5 / 2f - blockDimension/2f );
		}
	}
}
