/*
 * Tile material kinds with fixed codes: transparent 0, opaque 1 and mesh color 2.
 */
namespace TileMap1
{
	public enum MaterialType
	{
		Transparent = 0,	
		Opaque = 1,			
		MeshColor = 2,		
	}
}
