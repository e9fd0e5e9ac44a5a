// Stand-in for the NGUI UI library: UILabel.
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
