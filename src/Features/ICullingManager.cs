/*
 * In CullingManager, setting Enabled starts or stops the per-frame culling.
 */
using UnityEngine;

namespace Fenratro.Features
{
    public interface ICullingManager
    {
        bool Enabled { get; set; }
        Transform ReferenceTransform { get; set; }
        Camera CullingCamera { get; set; }
        void Draw();
    }
}
