// Stand-in for 2D Toolkit's sprite: the sprite's name, colour and scale (shown by the text renderer).
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name) { spriteName = name; }

	internal override string Describe() { return "sprite " + spriteName + UIWidget.Tint(color) + (scale.x < 0 ? " mirrored" : ""); }
}
