// Stand-in for the NGUI plug-in: the widgets the panels write to (UILabel, UISprite, UISlider, UIPanel), as plain state.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1f;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1f;

    // NGUI sizes the widget to its atlas sprite; there is no atlas here, so the size stays as it is.
    public void MakePixelPerfect() { }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}
