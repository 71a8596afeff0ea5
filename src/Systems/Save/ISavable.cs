/*
 * Contract for objects that take part in saving, with hooks on both the load side and the save
 * side.
 */
namespace LanroTra.Systems.Save
{
	public interface ISavable
	{
		public void PostLoad();
		public void Load();
		public void PreSave();
		public void Save();
	}
}
