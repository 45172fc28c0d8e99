// Stand-in for NGUI's UISprite: keeps the sprite name and colour; nothing is rendered.
public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}
