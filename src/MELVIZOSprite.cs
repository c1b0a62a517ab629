/*
 * Draws a textured quad or nine-slice mesh sized to a display rectangle. create gives the sprite
 * its own copy of the material and builds the mesh. It then sets the size in a fixed order:
 * texture size, then the clipping rectangle if used, then the nine-slice size if used, so the last
 * one applied wins. Invalidate rebuilds vertex positions and atlas UVs from the current size and
 * the component manager's height or width scale. It must run after any size or flag change.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MELVIZOSprite : MELVIZODisplay
{
	public MeshFilter meshFilterCache;

	public Renderer rendererCache;

	public DynamicPrimitivePlane dynamicMesh;

	public Texture2D texture;

    public Material material;

    /// <summary>
    /// Only its width and height are used here, as the display size when useTextureClipping is set.
    /// </summary>
    public Rect textureClippingRect = new Rect(0, 0, 0, 0);

	/// <summary>
	/// Region of the texture, in 0-1 UV space, that the mesh samples. The default covers the whole
	/// texture.
	/// </summary>
	public Rect atlasUVRect = new Rect(0, 0, 1, 1);

	public bool useTextureClipping;

	public bool useSlice9;

	/// <summary>
	/// Border size of the nine-slice corners in unscaled units. Invalidate multiplies it by
	/// independantScale.
	/// </summary>
	public float slice9XPadding;

	public float slice9YPadding;

	public float slice9Width;

	public float slice9Height;

	public float textureWidth;

	public float textureHeight;

	public string texturePathOriginal;

	public bool isAtlased;

	public int atlasRectIndex;

	public bool canBeAtlased = true;

	public bool dontScaleClippingUV = false;

	/// <summary>
	/// Scale factor chosen in Invalidate: the manager's height or width scale, or 1.
	/// </summary>
	public float independantScale = 1f;

	private void Start()
    {
    }

	public override void create()
	{
		if (!hasBeenCreated)
		{
			base.create();

			meshFilterCache = GetComponent<MeshFilter>();
			rendererCache = GetComponent<MeshRenderer>();

			UpdateMaterialAndTexture();

			dynamicMesh = ScriptableObject.CreateInstance<DynamicPrimitivePlane>();
			//this is actually half width and height because the pivot point is center origin
			if (useSlice9 == false)
			{
				meshFilterCache.mesh = dynamicMesh.Build(widthHalf, heightHalf);
			}
			else
			{
				meshFilterCache.mesh = dynamicMesh.Build9Slice(widthHalf, heightHalf, slice9XPadding, slice9YPadding);
			}
			
			meshFilterCache.sharedMesh.name = gameObject.name;
			hasBeenCreated = true;
			applyDefault();

			if (useTextureClipping)
			{
				applyClippingRect();
			}

			if (useSlice9)
			{
				applyScale9();
			}

			Invalidate();
		}
	}

	public void UpdateMaterialAndTexture()
    {
		// Copies the assigned material so each sprite owns its instance, and changes made through
		// rendererCache.sharedMaterial stay on that copy.
		Material newMat = new Material(material);

		if (texture != null)
		{
			newMat.mainTexture = texture;

			// Both the default size and the nine-slice size start at the texture's pixel size,
			// e.g. 64 x 32 for a 64 x 32 texture.
			textureWidth = slice9Width = texture.width;
			textureHeight = slice9Height = texture.height;
			setDimensions(textureWidth, textureHeight);
		}

		// Needs rendererCache and material set beforehand, which create does before calling this.
		rendererCache.material = newMat;
		material = newMat;
	}

	public void applyClippingRect()
	{
		//fast hack to get offsets
		setDimensions(textureClippingRect.width, textureClippingRect.height);
	}

	public void applyScale9()
	{
		setDimensions(slice9Width, slice9Height);
	}

	public void applyDefault()
	{
		setDimensions(textureWidth, textureHeight);
	}

	public override void Invalidate()
	{
		// Does nothing until create has built the mesh.
		if (!hasBeenCreated)
		{
			return;
		}

		base.Invalidate();

		if (useScalingFromHeight)
		{
			independantScale = componentManager.scaleFromHeight;
		}
		else if (useScalingFromWidth)
		{
			independantScale = componentManager.scaleFromWidth;
		}
		else
		{
			independantScale = 1f;
		}

		
		if (useTextureClipping)
		{
			//have to do this each time in case the resolution changes and our clipping rect needs to change
			//texture clipping is first -> gets the size correct un clipped
			if (useSlice9 == false)
			{
				dynamicMesh.AdjustVertices(meshFilterCache.sharedMesh, widthHalf, heightHalf);
			}
			else
			{
				// Padding scales with the screen: 10 at a scale of 2 gives a 20-unit border.
				dynamicMesh.AdjustVertices9Slice(meshFilterCache.sharedMesh, widthHalf, heightHalf, slice9XPadding * independantScale, slice9YPadding * independantScale);
			}

			// With dontScaleClippingUV, UVs are computed against the raw texture size; otherwise
			// against the texture size multiplied by independantScale.
			if (dontScaleClippingUV)
			{
				dynamicMesh.adjustUVFromAtlasRect(meshFilterCache.sharedMesh, atlasUVRect, widthHalf, heightHalf, textureWidth, textureHeight);
			}
			else
			{
				dynamicMesh.adjustUVFromAtlasRect(meshFilterCache.sharedMesh, atlasUVRect, widthHalf, heightHalf, textureWidth * independantScale, textureHeight * independantScale);
			}

		}
		else if (useSlice9 == false)
        {
			//this is actually half width and height because the pivot point is center origin
			dynamicMesh.AdjustVertices(meshFilterCache.sharedMesh, widthHalf, heightHalf);
			// Plain quads map the atlas rectangle across the whole display size, so the texture
			// stretches to fit.
			dynamicMesh.adjustUVFromAtlasRect(meshFilterCache.sharedMesh, atlasUVRect, widthHalf, heightHalf, width, height);
		}
        else
        {
			//!!!!warning the 9 slice is very dependant on texture being 2 power and not to big on iPhone 4
			//this is hardcoded in the build!!!

			//first size at normal scale
			dynamicMesh.AdjustVertices9Slice(meshFilterCache.sharedMesh, 
				textureWidth/2, 
				textureHeight/2, 
				slice9XPadding, slice9YPadding);
			//second is to adjust uv's
			dynamicMesh.adjustUVFromAtlasRect(meshFilterCache.sharedMesh, 
				atlasUVRect, 
				textureWidth/2, 
				textureHeight/2, 
				textureWidth, 
				textureHeight);
			//final is to adjust for size ontop of uv so not distorted
			dynamicMesh.AdjustVertices9Slice(meshFilterCache.sharedMesh,
				widthHalf, heightHalf,
				slice9XPadding * independantScale,
				slice9YPadding * independantScale);
		}
	}
}
