/*
 * Contravariant spawn contract, so an ISpawnManager<Base> can stand in for an
 * ISpawnManager<Derived>.
 */
namespace LanroTra.Systems.Levels.Managers
{
    public interface ISpawnManager<in T> 
    {
        public void Spawn(T data);
        public void Desapwn();
    }
}
