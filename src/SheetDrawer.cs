/*
 * After camera rendering, draws each sheet in the manager's sorted order as GL quads, four
 * vertices per sprite.
 */
using UnityEngine;

public class SheetDrawer : MonoBehaviour {

	public SpriteSheetManager manager;

	private void OnPostRender()
	{
		foreach( SpriteSheet sheet in manager.sortedSheets )
		{
			sheet.Material.SetPass(0);
			
			GL.Begin( GL.QUADS );
			for( int j = 0; j < sheet.Count; j++ )
			{
				int i = j * 4;
				
				// The color is set once per quad and holds for its four vertices.
				GL.Color( sheet.colors[i] );
				GL.TexCoord(sheet.uv[i]);
				GL.Vertex(sheet.verts[i]);
				
				GL.TexCoord(sheet.uv[i+1]);
				GL.Vertex(sheet.verts[i+1]);
				
				GL.TexCoord(sheet.uv[i+2]);
				GL.Vertex(sheet.verts[i+2]);
				
				GL.TexCoord(sheet.uv[i+3]);
				GL.Vertex(sheet.verts[i+3]);
				
			}
			
			GL.End();
		}
	}
}
