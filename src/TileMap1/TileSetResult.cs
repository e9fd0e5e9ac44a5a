/*
 * Fixed outcome codes 0 to 3: success, Overrided, and name format or name conflict errors.
 */
namespace TileMap1 {
	public enum TileSetResult {
		Success = 0,
		Overrided = 1,
		NameFormatError = 2,
		NameConflictError = 3
	}
}
