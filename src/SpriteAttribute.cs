/// <summary>
/// One frame's entry as the sheet importer reads it, in pixels of the sheet.
/// </summary>
[System.Serializable]
public class SpriteAttribute
{
	public float xPos;
	public float yPos;
	public float width;
	public float height;
	public float offsetX;
	public float offsetY;
	public float originalWidth;
	public float originalHeight;
}
