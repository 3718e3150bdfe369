/*
 * Offers small helpers. They give unit step vectors for an orientation in screen coordinates,
 * where y grows downward, and the perpendicular turned a quarter clockwise on screen. They also
 * treat an item placed at the origin as hidden. Finally, they push one bit of a 128-bit route word
 * to a route-based item's edges.
 */
using System;
using System.Linq;
using System.Drawing;
using Dirichlet.Numerics;

namespace SchematicDrawing
{
    public static class Utils
    {

        public static Point GetVect(Orient orient)
        {
            switch (orient)
            {
                case Orient.Up: return new Point(0, -1);
                case Orient.L: return new Point(-1, 0);
                case Orient.Dn: return new Point(0, 1);
                // Every orientation other than Up, L and Dn falls through to a step to the right.
                default: return new Point(1, 0);
            }
        }
        public static Point GetNormalVect(Orient orient)
        {
            switch (orient)
            {
                case Orient.Up: return new Point(1, 0);
                case Orient.L: return new Point(0, -1);
                case Orient.Dn: return new Point(-1, 0);
                default: return new Point(0, 1);
            }
        }

        public static bool IsHidden(IDrawingItem item)
        {
            return item.X == 0 && item.Y == 0;
        }

        /// <summary>
        /// Updates Edges of the element from its bit in the route
        /// </summary>
        public static void UpdateGraphEdges(UInt128 route, IRouteBasedDrawingItem item)
        {
            // Tests bit BitNr of the route. For example, with BitNr 3 and route 8, the bit is set.
            bool bit = ((route & ((UInt128)1) << item.BitNr)) != 0;

            // Inverted items push the negated bit, so a set bit turns their edges off instead of
            // on.
            if (item.Inverted) { foreach (GEdge edge in item.EdgesToSet) edge.UpdateFromRoute(!bit); }
            else { foreach (GEdge edge in item.EdgesToSet) edge.UpdateFromRoute(bit); }
        }
    }
}
