/*
 * A sliced sprite that reports its type as Tiled and otherwise keeps its inherited behavior.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite {
	public override Type type { get { return Type.Tiled; } }

}
