// Stand-in for the 2D Toolkit plug-in: sprites keep the name of the sprite they show and their
// colour, text meshes keep their text, and tk2dCamera keeps the zoom that the engine stand-in's
// Camera reads. Nothing is drawn.
using UnityEngine;

/// <summary>The part that tk2dSprite and tk2dSlicedSprite share.</summary>
public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>The sprite shown; a placeholder shows its own object's name until set.</summary>
	public string spriteName;
	public Color color = Color.white;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dCamera : MonoBehaviour
{
	/// <summary>1.5 shows things 1.5 times larger.</summary>
	public float ZoomFactor = 1f;
}
