/*
 * A sliced sprite whose type always reports Tiled, and which also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override UISprite.Type type { get { return UISprite.Type.Tiled; } }
}
