// Stand-in for the NGUI UI library: UISprite.
public class UISprite : UIWidget
{
}
