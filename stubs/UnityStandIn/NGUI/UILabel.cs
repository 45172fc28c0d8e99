// Stand-in for NGUI's UILabel: keeps text and colour; nothing is rendered.
public class UILabel : UIWidget
{
    public string text { get; set; }
}
