// Stand-in for NGUI's widgets: UIWidget, UILabel, UISprite, UITexture (what they show goes to the text renderer).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int height = 100;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	// " a=0.5" when see-through, " rgb=1,0,0" when tinted
	internal static string Tint(Color c) {
		string s = c.a < 1 ? " a=" + c.a.ToString("0.##") : "";
		return c.r < 1 || c.g < 1 || c.b < 1 ? s + " rgb=" + c.r.ToString("0.##") + "," + c.g.ToString("0.##") + "," + c.b.ToString("0.##") : s;
	}
}

public class UILabel : UIWidget {
	public string text = "";

	// NGUI prepares its text printer here; without fonts there is nothing to measure.
	public void UpdateNGUIText() { }

	internal override string Describe() { return "label '" + text + "'" + Tint(color); }
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;

	internal override string Describe() { return "sprite " + spriteName + Tint(color) + (fillAmount < 1 ? " fill=" + fillAmount.ToString("0.##") : ""); }
}

public class UITexture : UIWidget {
	public Rect uvRect = new Rect(0, 0, 1, 1);

	internal override string Describe() { return "texture" + Tint(color) + " uv=" + uvRect.x.ToString("0.##") + "," + uvRect.y.ToString("0.##"); }
}
