/*
 * Minimal contract for systems, made up of paired Initialize and DeInitialize calls.
 */
using UnityEngine;

namespace LanroTra.Systems
{
    public interface ISystem
    {
        public void Initialize();
        public void DeInitialize();
    }
}
