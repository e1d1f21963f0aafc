// Stand-in for NGUI's widgets and panel (UIRect, UIWidget, UILabel, UISprite, UIPanel): they keep text, sprite, colour, alpha and width; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width;
	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIPanel : UIRect
{
	public float width;
	float a = 1f;
	public override float alpha { get { return a; } set { a = value; } }
}
