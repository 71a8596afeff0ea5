/*
 * Chooses between binary and JSON serialization; Binary is the zero default value.
 */
namespace LanroTra.Systems.Save
{
	public enum SaveFormat
	{
		Binary,
		JSON
	}
}
