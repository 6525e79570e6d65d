/*
 * Declares the option sets in AstarClasses: handedness, debug display, cost formula, grid source,
 * height sampling, neighbour count, link behaviour, mesh node placement, physics test, path
 * simplification and vertical direction. Every member has an explicit number, so renumbering one
 * changes what a stored integer means.
 */
namespace AstarClasses
{
    public enum CoordinateSystem
    {
        LeftHanded = 0,
        RightHanded = 1,
    }

    public enum DebugMode
    {
        Areas = 0,
        Angles = 1,
        H = 2,
        G = 3,
        F = 4,
    }

    public enum Formula
    {
        HG = 0,
        H = 1,
        G = 2,
    }

    public enum GridGenerator
    {
        Grid = 0,
        Texture = 1,
        Mesh = 2,
        Bounds = 3,
        List = 4,
        Procedural = 5,
    }

    public enum Height
    {
        Flat = 0,
        Terrain = 1,
        Raycast = 2,
    }

    public enum IsNeighbour
    {
        /// <summary>
        /// Eight is 0, so a field left at its default picks eight neighbours.
        /// </summary>
        Eight = 0,
        Four = 1,
    }

    public enum LinkType
    {
        Link = 0,
        NodeDisabler = 1,
        NodeEnabler = 2,
        Disabler = 3,
    }

    public enum MeshNodePosition
    {
        Edge = 0,
        Center = 1,
    }

    public enum PhysicsType
    {
        OverlapSphere = 0,
        TouchSphere = 1,
        TouchCapsule = 2,
        Raycast = 3,
    }

    public enum Simplify
    {
        None = 0,
        Full = 1,
        Simple = 2,
    }

    public enum UpDown
    {
        Up = 0,
        Down = 1,
    }
}
