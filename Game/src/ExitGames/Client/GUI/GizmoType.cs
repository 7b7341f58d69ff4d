/*
 * Declares four gizmo shapes, wire and solid spheres and cubes.
 */
using UnityEngine;

namespace ExitGames.Client.GUI
{
    public enum GizmoType
    {
        WireSphere,
        Sphere,
        WireCube,
        Cube,
    }
}
