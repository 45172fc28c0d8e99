// Stand-in for NGUI's UITexture: a widget showing its material's texture; keeps the material; nothing is rendered.
public class UITexture : UIWidget
{
}
