/*
 * Stand-ins for the NGUI widgets the scripts use: a label, a sprite and a texture, each holding
 * what it shows. The host sends OnClick to the object that is clicked.
 */
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = "";
}

public class UISprite : Behaviour
{
	public string spriteName = "";
}

public class UITexture : Behaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public Texture mainTexture;
}
