// Stand-in for NGUI 2's UIFilledSprite: a sprite that keeps its fill amount; nothing is rendered.
public class UIFilledSprite : UISprite
{
    public float fillAmount { get; set; }
}
