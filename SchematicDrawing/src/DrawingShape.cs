/*
 * Builds a fixed catalogue of schematic shape definitions, keyed by a shape and a size, and
 * answers lookups into it. Each entry holds a grid footprint, a picture box, connection nodes,
 * internal edges and pre-rendered pictures. The static constructor fills the shared Shapes array
 * once, before any static member is used, and calls the instance constructor, which clones each
 * bitmap it is given into eight poses. DrShIx turns a shape and size into an array slot, and
 * GetDrawingShape adds a separate path for items that supply their own entry. Callers then use
 * GetRotatedFlippedImageRectangle and GetRotatedFlippedNode to move the right-facing definition
 * into an item's pose, so those two methods and the bitmap rotation order in the constructor must
 * agree on which pose is which.
 */
using System.Drawing;

namespace SchematicDrawing
{
    /// <summary>
    /// One catalogue entry per shape and size. It holds the grid footprint, the picture box
    /// relative to the item origin, the connection nodes, the internal edges, and up to five state
    /// pictures, each pre-rendered in four directions plain and mirrored.
    /// </summary>
    public class DrawingShape
    {
        /// <summary>
        /// Set once from the constructor's first argument. In this catalogue every slot holding an
        /// entry belongs to that entry's own shape, even when the same instance is shared across
        /// sizes.
        /// </summary>
        public readonly Shape Shape;
        /// <summary>
        /// The Sz the entry was built with. Shared entries (WaterM, Vacuum, UniCB, Clamping, Cover,
        /// EmergencyStop) keep the one size they were built for, whatever size was looked up.
        /// </summary>
        public readonly Sz Sz;
        /// <summary>
        /// The footprint is in grid units of 10 pixels, measured with the shape facing right. Up
        /// and Dn swap the roles of SzX and SzY.
        /// </summary>
        public readonly int SzX;
        /// <summary>
        /// Height in grid units for the right-facing pose. Both rotation methods use SzX and SzY as
        /// the far edges when they reflect an offset or a node position, so a value that does not
        /// match the picture or the node layout shifts every turned or mirrored pose.
        /// </summary>
        public readonly int SzY;
        /// <summary>
        /// OffsX, OffsY, Wid and Hgh describe the picture box in pixels for the right-facing,
        /// unmirrored pose. The other poses derive their boxes from these in
        /// GetRotatedFlippedImageRectangle.
        /// </summary>
        public readonly int OffsX;
        /// <summary>
        /// Pixel offset of the picture's top from the item origin, facing right and unmirrored.
        /// Mirrored or turned poses measure it from the far edge instead, as Const.GridSize * SzY -
        /// Hgh - OffsY.
        /// </summary>
        public readonly int OffsY;
        /// <summary>
        /// Picture width in pixels when facing right. For Up and Dn it becomes the rectangle's
        /// height. It can exceed the footprint: Div S puts a 40-pixel picture on a footprint 2
        /// units wide.
        /// </summary>
        public readonly int Wid;
        /// <summary>
        /// Picture height in pixels when facing right. For Up and Dn the returned rectangle uses it
        /// as the width.
        /// </summary>
        public readonly int Hgh;
        /// <summary>
        /// Never null after construction; a missing array becomes an empty one.
        /// </summary>
        public readonly Node[] Nodes;
        /// <summary>
        /// Each Edge names two indices into Nodes, plus a number and a RouteCouple value. Entries
        /// with one-way lists, such as Pump and FlowM, hold only the edge from node 0 to node 1.
        /// </summary>
        public readonly Edge[] Edges;
        /// <summary>
        /// Each Has* flag tells whether the matching eight images exist. When it is false, those
        /// image fields stay null.
        /// </summary>
        public readonly bool HasImg;
        /// <summary>
        /// The plain set, one of five sets of eight fields, so an entry can hold up to 40 images.
        /// The four unflipped images are clockwise turns of the passed bitmap, and the four Flipped
        /// images are turns of that bitmap's vertical mirror. Every other state set uses the same
        /// pairing of names and poses.
        /// </summary>
        public readonly Image ImgRight;
        public readonly Image ImgUp;
        public readonly Image ImgLeft;
        public readonly Image ImgDown;
        public readonly Image ImgRightFlipped;
        public readonly Image ImgUpFlipped;
        public readonly Image ImgLeftFlipped;
        public readonly Image ImgDownFlipped;
        /// <summary>
        /// In this catalogue only Valve and Div entries pass an OpenDry bitmap. For every other
        /// entry HasOpenDry is false and these eight fields stay null.
        /// </summary>
        public readonly bool HasOpenDry;
        public readonly Image ImgRightOpenDry;
        public readonly Image ImgUpOpenDry;
        public readonly Image ImgLeftOpenDry;
        public readonly Image ImgDownOpenDry;
        public readonly Image ImgRightFlippedOpenDry;
        public readonly Image ImgUpFlippedOpenDry;
        public readonly Image ImgLeftFlippedOpenDry;
        public readonly Image ImgDownFlippedOpenDry;
        /// <summary>
        /// Only the four Div entries pass a ClosedWet bitmap, so these fields are filled for those
        /// slots alone.
        /// </summary>
        public readonly bool HasClosedWet;
        public readonly Image ImgRightClosedWet;
        public readonly Image ImgUpClosedWet;
        public readonly Image ImgLeftClosedWet;
        public readonly Image ImgDownClosedWet;
        public readonly Image ImgRightFlippedClosedWet;
        public readonly Image ImgUpFlippedClosedWet;
        public readonly Image ImgLeftFlippedClosedWet;
        public readonly Image ImgDownFlippedClosedWet;
        /// <summary>
        /// Many pictured entries fill this set. The static constructor also puts pictures here
        /// whose resource names say on or off rather than closed or dry, as for UniCB, Clamping,
        /// Cover and EmergencyStop.
        /// </summary>
        public readonly bool HasClosedDry;
        public readonly Image ImgRightClosedDry;
        public readonly Image ImgUpClosedDry;
        public readonly Image ImgLeftClosedDry;
        public readonly Image ImgDownClosedDry;
        public readonly Image ImgRightFlippedClosedDry;
        public readonly Image ImgUpFlippedClosedDry;
        public readonly Image ImgLeftFlippedClosedDry;
        public readonly Image ImgDownFlippedClosedDry;
        /// <summary>
        /// Only Valve, Junction and Knee entries pass a vacuum bitmap. Div passes null by name, and
        /// the Vacuum shape itself passes none, so HasVacuum is false for both.
        /// </summary>
        public readonly bool HasVacuum;
        public readonly Image ImgRightVacuum;
        public readonly Image ImgUpVacuum;
        public readonly Image ImgLeftVacuum;
        public readonly Image ImgDownVacuum;
        public readonly Image ImgRightFlippedVacuum;
        public readonly Image ImgUpFlippedVacuum;
        public readonly Image ImgLeftFlippedVacuum;
        public readonly Image ImgDownFlippedVacuum;
        /// <summary>
        /// Indexed by DrShIx. Slots the static constructor does not fill stay null.
        /// </summary>
        public static DrawingShape[] Shapes;

        /// <summary>
        /// The passed bitmaps are rotated in place while the eight poses are cloned off, so they
        /// must not be in use elsewhere during the call. The defaults (-10, -10, 20, 20) give a
        /// 20-pixel box centred on the item origin, as the zero-footprint entries use.
        /// </summary>
        public DrawingShape(Shape shape, Sz sz, int szX, int szY, Node[] nodes = null, Edge[] edges = null, int offsX = -10, int offsY = -10, int wid = 20, int hgh = 20, Bitmap bmp = null, Bitmap bmpClosedDry = null, Bitmap bmpVacuum = null, Bitmap bmpOpenDry = null, Bitmap bmpClosedWet = null)
        {
            // The constructor stores every scalar as given and checks none of them, so a negative
            // size or offset flows straight into the rotation formulas.
            Shape = shape;
            Sz = sz;
            SzX = szX;
            SzY = szY;
            // The box values are not checked against the footprint. Div entries pass a picture
            // wider than SzX grid units, and the rotation methods treat it like any other box.
            OffsX = offsX;
            OffsY = offsY;
            Wid = wid;
            Hgh = hgh;
            // Empty arrays spare every caller a null check.
            Nodes = nodes != null ? nodes : new Node[0];
            // As with Nodes, the array reference is stored as passed, so the entry keeps the
            // caller's Edge[] instance rather than a copy.
            Edges = edges != null ? edges : new Edge[0];
            // HasImg depends only on the plain bitmap. Each flag below is set from its own
            // argument, with no check that the plain set exists.
            HasImg = bmp != null;
            if (HasImg)
            {
                // Clone produces an independent Image taken before any rotation, so ImgRight keeps
                // the right-facing picture even though bmp is turned in place on the next line.
                ImgRight = bmp.Clone() as Image;
                // RotateFlip with Rotate90FlipNone turns clockwise, so each step takes the picture
                // from facing right to down, then left, then up.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDown = bmp.Clone() as Image;
                // The second clockwise quarter turn leaves the picture facing left, since two
                // quarter turns from right make a half turn.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeft = bmp.Clone() as Image;
                // After three clockwise quarter turns from right, the picture faces up.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUp = bmp.Clone() as Image;
                // The fourth quarter turn brings the picture back to facing right. Rotate180FlipX
                // then equals a vertical mirror, which gives the flipped set its start.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
                // Taken right after the mirror, so this is the right-facing pose flipped top to
                // bottom. It matches the R case of the flipped branch in
                // GetRotatedFlippedImageRectangle, where the y offset is measured from the far
                // edge.
                ImgRightFlipped = bmp.Clone() as Image;
                // A mirror followed by a clockwise turn maps a point (x, y) to (y, x). That is why
                // the flipped Dn case in both rotation methods uses the offsets and node
                // coordinates swapped, with no far-edge terms.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownFlipped = bmp.Clone() as Image;
                // Two turns after the mirror: only the horizontal axis ends up reflected, which
                // the flipped L cases in both methods reproduce.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftFlipped = bmp.Clone() as Image;
                // Three turns after the mirror give the mirrored up pose, which reflects both axes
                // in the turned frame.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpFlipped = bmp.Clone() as Image;
                // The fourth turn plus a second vertical mirror undo both changes, so the caller's
                // bitmap ends as it came in. Dropping either call would leave the bitmap rotated
                // or mirrored for anyone who uses it after this constructor.
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            // The remaining state sets repeat the same eight-step order. Each block must keep the
            // same sequence so that its poses line up with the plain images.
            HasClosedDry = bmpClosedDry != null;
            // ClosedDry set. Each clone must follow its RotateFlip on the same line; taking them
            // in another order would store the previous pose under the next name.
            if (HasClosedDry)
            {
                ImgRightClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpClosedDry = bmpClosedDry.Clone() as Image;
                // Return to facing right and mirror, exactly as in the plain block, so the Flipped
                // ClosedDry images line up with the plain Flipped poses.
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpClosedDry.RotateFlip(RotateFlipType.Rotate180FlipX);
                ImgRightFlippedClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownFlippedClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftFlippedClosedDry = bmpClosedDry.Clone() as Image;
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpFlippedClosedDry = bmpClosedDry.Clone() as Image;
                // Restores bmpClosedDry to its starting pose, as the plain block does for bmp, so
                // the caller's bitmap is not left turned or mirrored.
                bmpClosedDry.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpClosedDry.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            // Vacuum set, built in the same eight steps. Only a non-null bmpVacuum reaches the
            // block.
            HasVacuum = bmpVacuum != null;
            if (HasVacuum)
            {
                ImgRightVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpVacuum.RotateFlip(RotateFlipType.Rotate180FlipX);
                ImgRightFlippedVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownFlippedVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftFlippedVacuum = bmpVacuum.Clone() as Image;
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpFlippedVacuum = bmpVacuum.Clone() as Image;
                // The closing turn and mirror hand bmpVacuum back in its original pose.
                bmpVacuum.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpVacuum.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            // OpenDry set. Its Flipped images come from the same vertical mirror as the plain
            // set's, so a mirrored item shows matching state pictures.
            HasOpenDry = bmpOpenDry != null;
            if (HasOpenDry)
            {
                ImgRightOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpOpenDry.RotateFlip(RotateFlipType.Rotate180FlipX);
                ImgRightFlippedOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownFlippedOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftFlippedOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpFlippedOpenDry = bmpOpenDry.Clone() as Image;
                bmpOpenDry.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpOpenDry.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            // This set runs last of the five. The order between sets does not matter, because each
            // block touches only its own bitmap and its own fields.
            HasClosedWet = bmpClosedWet != null;
            if (HasClosedWet)
            {
                ImgRightClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpClosedWet.RotateFlip(RotateFlipType.Rotate180FlipX);
                ImgRightFlippedClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgDownFlippedClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgLeftFlippedClosedWet = bmpClosedWet.Clone() as Image;
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); ImgUpFlippedClosedWet = bmpClosedWet.Clone() as Image;
                // After this line all five passed bitmaps are back in their starting pose, so one
                // bitmap can be passed to more than one entry with the same result.
                bmpClosedWet.RotateFlip(RotateFlipType.Rotate90FlipNone); bmpClosedWet.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
        }
        /// <summary>
        /// Returns the picture box in pixels for the item's pose. For Up and Dn, width and height
        /// swap and the footprint spans 10*SzY across and 10*SzX down. Worked example: Valve M has
        /// SzX 3, SzY 4, OffsY 5 and a 30×30 box. Facing R it gives (X, Y+5, 30, 30). Facing L it
        /// gives (X+30-30, Y+40-30-5) = (X, Y+5). Facing Up it gives (X+5, Y+30-30) = (X+5, Y).
        /// </summary>
        public Rectangle GetRotatedFlippedImageRectangle(IDrawingItem item)
        {
            // Mirroring reflects the offset measured from the far edge of the footprint instead of
            // the near one, hence the "10 * Sz - size - offset" terms.
            if (item.Flip)
            {
                // Mirrored poses. Worked example: Div S (SzX 2, SzY 2, 40 by 20 box) facing Up
                // gives (X + 20 - 20 - 0, Y + 20 - 40 - 0, 20, 40) = (X, Y - 20, 20, 40), so the
                // picture reaches 20 pixels above the origin.
                switch (item.Orient)
                {
                    // Mirrored Up measures both axes from the far edge. The x offset comes from
                    // OffsY against SzY, the y offset from OffsX against SzX, and the box is
                    // turned to Hgh by Wid.
                    case Orient.Up: return new Rectangle(item.X + Const.GridSize * SzY - Hgh - OffsY, item.Y + Const.GridSize * SzX - Wid - OffsX, Hgh, Wid);
                    // Mirrored L keeps OffsY measured from the top, because the half turn and the
                    // top-to-bottom mirror cancel on the vertical axis.
                    case Orient.L: return new Rectangle(item.X + Const.GridSize * SzX - Wid - OffsX, item.Y + OffsY, Wid, Hgh);
                    // Mirrored Dn is the right-facing box transposed, so both offsets apply from
                    // the near edges, swapped. Valve M gives (X + 5, Y, 30, 30).
                    case Orient.Dn: return new Rectangle(item.X + OffsY, item.Y + OffsX, Hgh, Wid);
                    // Any Orient value not matched above is treated as R.
                    case Orient.R: default: return new Rectangle(item.X + OffsX, item.Y + Const.GridSize * SzY - Hgh - OffsY, Wid, Hgh);
                }
            }
            else
            {
                // The unflipped poses are clockwise turns, and the far-edge term moves with the
                // turn: none for R, y for Up, both axes for L, x for Dn.
                switch (item.Orient)
                {
                    // Div S facing Up unflipped gives (X + 0, Y + 20 - 40 - 0, 20, 40) = (X, Y -
                    // 20, 20, 40).
                    case Orient.Up: return new Rectangle(item.X + OffsY, item.Y + Const.GridSize * SzX - Wid - OffsX, Hgh, Wid);
                    // Div S facing L gives (X + 20 - 40 - 0, Y + 20 - 20 - 0, 40, 20) = (X - 20,
                    // Y, 40, 20), so the wide picture extends left of the origin.
                    case Orient.L: return new Rectangle(item.X + Const.GridSize * SzX - Wid - OffsX, item.Y + Const.GridSize * SzY - Hgh - OffsY, Wid, Hgh);
                    // Div S facing Dn gives (X + 20 - 20 - 0, Y + 0, 20, 40) = (X, Y, 20, 40).
                    case Orient.Dn: return new Rectangle(item.X + Const.GridSize * SzY - Hgh - OffsY, item.Y + OffsX, Hgh, Wid);
                    // The stored box shifted by the item position. Both switches share it as the
                    // fallback.
                    case Orient.R: default: return new Rectangle(item.X + OffsX, item.Y + OffsY, Wid, Hgh);
                }
            }
        }
        /// <summary>
        /// Maps a node from the right-facing definition to grid coordinates and a facing that are
        /// relative to the item in its current pose. Worked example, unflipped, facing Up: Valve M
        /// node 0 at (0, 2) has SzX 3, so it moves to (2, 3-0) = (2, 3).
        /// </summary>
        public Node GetRotatedFlippedNode(IDrawingItem item, int nodeId)
        {
            // An unknown node id yields a node at the origin facing R instead of throwing, so a
            // caller cannot tell it apart from a real node there.
            if (Nodes == null || nodeId < 0 || nodeId >= Nodes.Length) return new Node(0, 0, Orient.R);
            // nd0 is the stored right-facing node. Every branch returns a new Node, so these
            // mappings never change the catalogue entry's own nodes.
            Node nd0 = Nodes[nodeId];
            if (item.Flip)
            {
                // Starts from the node's own facing rather than the item's, because the mirror has
                // to act on the node before the item's turn is added.
                int o = (int)nd0.Orient;
                // Under mirroring, odd-valued directions are turned half a turn before the item's
                // own turn is added, while even-valued ones keep their value.
                if (o % 2 == 1) o += 2;
                // The sum can reach up to 6 here and 6 in the unflipped branch, so the modulo 4
                // below wraps it back into the four Orient values.
                o += (int)item.Orient;
                // Positions follow the same per-pose pattern as the image rectangle, but in grid
                // units and with no size terms, because a node is a point.
                switch (item.Orient)
                {
                    // Mirrored Up: Valve M node 0 at (0, 2) goes to (4 - 2, 3 - 0) = (2, 3). That
                    // is the same spot as the unflipped Up case, because the node sits on the
                    // footprint's middle row.
                    case Orient.Up: return new Node(SzY - nd0.Y, SzX - nd0.X, (Orient)(o % 4));
                    // Mirrored L reflects only x, so Valve M node 1 at (3, 2) lands on (0, 2).
                    case Orient.L: return new Node(SzX - nd0.X, nd0.Y, (Orient)(o % 4));
                    // Mirrored Dn transposes the node: Valve M node 1 at (3, 2) becomes (2, 3).
                    case Orient.Dn: return new Node(nd0.Y, nd0.X, (Orient)(o % 4));
                    // Mirrored R reflects only y: Div S node 0 at (2, 0) moves to (2, 2 - 0) = (2,
                    // 2).
                    case Orient.R: default: return new Node(nd0.X, SzY - nd0.Y, (Orient)(o % 4));
                }
            }
            else
            {
                // The two Orient values are added directly, so the node's facing turns with the
                // item by the same number of steps.
                int o = (int)item.Orient + (int)nd0.Orient;
                switch (item.Orient)
                {
                    case Orient.Up: return new Node(nd0.Y, SzX - nd0.X, (Orient)(o % 4));
                    // Valve M node 0 at (0, 2) facing L maps to (3 - 0, 4 - 2) = (3, 2).
                    case Orient.L: return new Node(SzX - nd0.X, SzY - nd0.Y, (Orient)(o % 4));
                    // Valve M node 1 at (3, 2) facing Dn maps to (4 - 2, 3) = (2, 3).
                    case Orient.Dn: return new Node(SzY - nd0.Y, nd0.X, (Orient)(o % 4));
                    // Facing R unflipped, the stored position is returned unchanged, and only the
                    // facing passes through the modulo.
                    case Orient.R: default: return new Node(nd0.X, nd0.Y, (Orient)(o % 4));
                }
            }
        }
        /// <summary>
        /// Flat index for a shape and size: shape * 5 + size. It assumes Sz has at most five values
        /// and that Shape stays below 24 to fit the 120-slot array. For example, shape value 3 with
        /// size value 2 gives index 17.
        /// </summary>
        public static int DrShIx(Shape shape, Sz sz)
        {
            // The result goes straight into Shapes as an index, both in the two lookup paths and
            // in the static constructor. This one formula is all that keeps them agreeing on the
            // layout.
            return (int)shape * 5 + (int)sz;
        }
        /// <summary>
        /// Can return null for a pair the catalogue leaves empty, and throws if the index falls
        /// outside the array.
        /// </summary>
        public static DrawingShape GetDrawingShape(Shape shape, Sz sz)
        {
            // Unlike the item overload, this path has no branch for items with their own bitmap,
            // so it always returns the catalogue slot.
            return Shapes[DrShIx(shape, sz)];
        }
        /// <summary>
        /// Checks three cases in order: a null item, then an item carrying its own bitmap, then a
        /// catalogue lookup by the item's Shape and Sz.
        /// </summary>
        public static DrawingShape GetDrawingShape(IDrawingItem item)
        {
            // A null item yields null rather than an exception.
            if (item == null)
            {
                return null;
            }
            else if (item is IDrawingItemWithCustomBmp)
            {
                // Items carrying their own bitmap supply their own entry, so the shared catalogue
                // is skipped for them.
                return (item as IDrawingItemWithCustomBmp).GetSampleBitmap();
            }
            else
            {
                // Same lookup as the two-argument overload, so an empty slot still yields null and
                // an out-of-range index still throws.
                return Shapes[DrShIx(item.Shape, item.Sz)];
            }
        }
        /// <summary>
        /// Runs once, before the first use of any static member, so Shapes is filled before any
        /// lookup. If a resource load or a constructor call here throws, the runtime raises
        /// TypeInitializationException, and every later use of the type fails the same way.
        /// </summary>
        static DrawingShape()
        {
            // Four times five times six is 120 slots; see DrShIx for the layout.
            Shapes = new DrawingShape[4 * 5 * 6];
            // These meter shapes get a zero footprint, no nodes and no images, so only the default
            // box around the origin applies.
            Shapes[DrShIx(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.S, 0, 0);
            // Each meter size gets its own zero-sized instance. No Sz.None entry is made for these
            // shapes, so that slot stays null.
            Shapes[DrShIx(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.M, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.L, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Ambient, SchematicDrawing.Sz.XL, 0, 0);
            // TempM, PressM, ElectricM and ParallelFlowM repeat the Ambient pattern exactly, one
            // bare entry for each size from S to XL.
            Shapes[DrShIx(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.S, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.M, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.L, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.TempM, SchematicDrawing.Sz.XL, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.S, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.M, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.L, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.PressM, SchematicDrawing.Sz.XL, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.S, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.M, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.L, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.ElectricM, SchematicDrawing.Sz.XL, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.S, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.M, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.L, 0, 0);
            Shapes[DrShIx(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.ParallelFlowM, SchematicDrawing.Sz.XL, 0, 0);
            // Valve S uses a 2×2 footprint, with node 0 on the left edge and node 1 on the right,
            // both at mid-height. Its two edges run both ways with RouteCouple.OpenWhen1, and it
            // supplies four of the five state sets, all except ClosedWet.
            Shapes[DrShIx(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(2, 1, Orient.R) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.OpenWhen1), new Edge(1, 0, 20, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Valve_S_open, bmpClosedDry: Properties.Resources.Valve_S_closed, bmpVacuum: Properties.Resources.Valve_S_vacuum, bmpOpenDry: Properties.Resources.Valve_S_open_dry);
            // The M and XL footprints are one unit taller than wide. OffsY 5 centres the square
            // picture in that height.
            Shapes[DrShIx(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(3, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.OpenWhen1), new Edge(1, 0, 30, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 30, hgh: 30, bmp: Properties.Resources.Valve_M_open, bmpClosedDry: Properties.Resources.Valve_M_closed, bmpVacuum: Properties.Resources.Valve_M_vacuum, bmpOpenDry: Properties.Resources.Valve_M_open_dry);
            // Valve L is square, 4×4, with a 40-pixel picture that fills it, so neither offset is
            // needed.
            Shapes[DrShIx(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.OpenWhen1), new Edge(1, 0, 40, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.Valve_L_open, bmpClosedDry: Properties.Resources.Valve_L_closed, bmpVacuum: Properties.Resources.Valve_L_vacuum, bmpOpenDry: Properties.Resources.Valve_L_open_dry);
            // XL follows the M pattern: a 5×6 footprint, a 50-pixel square picture, OffsY 5, and
            // nodes on row 3, the middle of six.
            Shapes[DrShIx(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Valve, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(0, 3, Orient.L), new Node(5, 3, Orient.R) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.OpenWhen1), new Edge(1, 0, 50, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 50, hgh: 50, bmp: Properties.Resources.Valve_XL_open, bmpClosedDry: Properties.Resources.Valve_XL_closed, bmpVacuum: Properties.Resources.Valve_XL_vacuum, bmpOpenDry: Properties.Resources.Valve_XL_open_dry);
            // Div puts node 0 on the top edge facing Up and nodes 1 and 2 on the bottom facing Dn.
            // Both edges start at node 0: the one to node 1 uses ClosedWhen1 and the one to node 2
            // uses OpenWhen1, so the two outlets carry opposite RouteCouple values.
            Shapes[DrShIx(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(2, 0, Orient.Up), new Node(1, 2, Orient.Dn), new Node(3, 2, Orient.Dn) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.ClosedWhen1), new Edge(0, 2, 20, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 40, hgh: 20, bmp: Properties.Resources.Div_S_tank_wet, bmpClosedDry: Properties.Resources.Div_S_sink_dry, bmpVacuum: null, bmpOpenDry: Properties.Resources.Div_S_tank_dry, bmpClosedWet: Properties.Resources.Div_S_sink_wet);
            // Div M has SzY 4 but a 30-pixel-high picture with OffsY 0, so the box sits at the top
            // of the footprint. Valve M instead centres its picture.
            Shapes[DrShIx(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(2, 0, Orient.Up), new Node(1, 3, Orient.Dn), new Node(3, 3, Orient.Dn) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.ClosedWhen1), new Edge(0, 2, 30, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 40, hgh: 30, bmp: Properties.Resources.Div_M_tank_wet, bmpClosedDry: Properties.Resources.Div_M_sink_dry, bmpVacuum: null, bmpOpenDry: Properties.Resources.Div_M_tank_dry, bmpClosedWet: Properties.Resources.Div_M_sink_wet);
            // Div L and XL share a 60-pixel width and node x values of 3, 1 and 5. Only the
            // heights and the outlet row differ.
            Shapes[DrShIx(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(3, 0, Orient.Up), new Node(1, 4, Orient.Dn), new Node(5, 4, Orient.Dn) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.ClosedWhen1), new Edge(0, 2, 40, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 60, hgh: 40, bmp: Properties.Resources.Div_L_tank_wet, bmpClosedDry: Properties.Resources.Div_L_sink_dry, bmpVacuum: null, bmpOpenDry: Properties.Resources.Div_L_tank_dry, bmpClosedWet: Properties.Resources.Div_L_sink_wet);
            Shapes[DrShIx(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Div, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(3, 0, Orient.Up), new Node(1, 5, Orient.Dn), new Node(5, 5, Orient.Dn) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.ClosedWhen1), new Edge(0, 2, 50, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 60, hgh: 50, bmp: Properties.Resources.Div_XL_tank_wet, bmpClosedDry: Properties.Resources.Div_XL_sink_dry, bmpVacuum: null, bmpOpenDry: Properties.Resources.Div_XL_tank_dry, bmpClosedWet: Properties.Resources.Div_XL_sink_wet);
            // RegV repeats Valve's footprints, nodes and two-way edges for each size, but with
            // RouteCouple.None and a single picture, so only HasImg is true.
            Shapes[DrShIx(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(2, 1, Orient.R) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.None), new Edge(1, 0, 20, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.RegV_S);
            Shapes[DrShIx(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(3, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.None), new Edge(1, 0, 30, RouteCouple.None) },
                offsX: 0, offsY: 5, wid: 30, hgh: 30, bmp: Properties.Resources.RegV_M);
            Shapes[DrShIx(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.None), new Edge(1, 0, 40, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.RegV_L);
            Shapes[DrShIx(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.RegV, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(0, 3, Orient.L), new Node(5, 3, Orient.R) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.None), new Edge(1, 0, 50, RouteCouple.None) },
                offsX: 0, offsY: 5, wid: 50, hgh: 50, bmp: Properties.Resources.RegV_XL);
            // Pump keeps Valve's footprints and nodes but lists one edge, from node 0 to node 1.
            // It supplies only the plain and ClosedDry pictures.
            Shapes[DrShIx(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(2, 1, Orient.R) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Pump_S_open, bmpClosedDry: Properties.Resources.Pump_S_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(3, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 30, hgh: 30, bmp: Properties.Resources.Pump_M_open, bmpClosedDry: Properties.Resources.Pump_M_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.Pump_L_open, bmpClosedDry: Properties.Resources.Pump_L_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Pump, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(0, 3, Orient.L), new Node(5, 3, Orient.R) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 50, hgh: 50, bmp: Properties.Resources.Pump_XL_open, bmpClosedDry: Properties.Resources.Pump_XL_closed);
            // PumpFM reuses the Pump pictures and layout and differs only in its Shape key.
            Shapes[DrShIx(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(2, 1, Orient.R) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Pump_S_open, bmpClosedDry: Properties.Resources.Pump_S_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(3, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 30, hgh: 30, bmp: Properties.Resources.Pump_M_open, bmpClosedDry: Properties.Resources.Pump_M_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.Pump_L_open, bmpClosedDry: Properties.Resources.Pump_L_closed);
            Shapes[DrShIx(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.PumpFM, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(0, 3, Orient.L), new Node(5, 3, Orient.R) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.OpenWhen1) },
                offsX: 0, offsY: 5, wid: 50, hgh: 50, bmp: Properties.Resources.Pump_XL_open, bmpClosedDry: Properties.Resources.Pump_XL_closed);
            // FlowM is laid out like Pump, with one directed edge, but uses RouteCouple.None and
            // one picture per size.
            Shapes[DrShIx(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(2, 1, Orient.R) },
                new Edge[] { new Edge(0, 1, 20, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.FlowM_S);
            Shapes[DrShIx(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.M, 3, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(3, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 30, RouteCouple.None) },
                offsX: 0, offsY: 5, wid: 30, hgh: 30, bmp: Properties.Resources.FlowM_M);
            Shapes[DrShIx(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.FlowM_L);
            Shapes[DrShIx(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.FlowM, SchematicDrawing.Sz.XL, 5, 6,
                new Node[] { new Node(0, 3, Orient.L), new Node(5, 3, Orient.R) },
                new Edge[] { new Edge(0, 1, 50, RouteCouple.None) },
                offsX: 0, offsY: 5, wid: 50, hgh: 50, bmp: Properties.Resources.FlowM_XL);
            // Only the L entry is built. The other sizes below point to this same instance, so
            // their Sz field reads L.
            Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.L, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(4, 2, Orient.R) },
                new Edge[] { new Edge(0, 1, 40, RouteCouple.None), new Edge(1, 0, 40, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.WaterM_L);
            // These three slots hold the L reference itself, so every WaterM size returns the same
            // 4×4 footprint, nodes and pictures.
            Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.XL)] = Shapes[DrShIx(SchematicDrawing.Shape.WaterM, SchematicDrawing.Sz.L)];
            // Scale entries have one node at the bottom centre facing Dn, such as (3, 8) on the
            // 6×8 footprint. With no edges passed, Edges is empty.
            Shapes[DrShIx(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.S, 6, 8,
                new Node[] { new Node(3, 8, Orient.Dn) },
                offsX: 0, offsY: 0, wid: 60, hgh: 80, bmp: Properties.Resources.Scale_S);
            Shapes[DrShIx(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.M, 8, 9,
                new Node[] { new Node(4, 9, Orient.Dn) },
                offsX: 0, offsY: 0, wid: 80, hgh: 90, bmp: Properties.Resources.Scale_M);
            Shapes[DrShIx(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.L, 12, 11,
                new Node[] { new Node(6, 11, Orient.Dn) },
                offsX: 0, offsY: 0, wid: 120, hgh: 110, bmp: Properties.Resources.Scale_L);
            Shapes[DrShIx(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Scale, SchematicDrawing.Sz.XL, 16, 13,
                new Node[] { new Node(8, 13, Orient.Dn) },
                offsX: 0, offsY: 0, wid: 160, hgh: 130, bmp: Properties.Resources.Scale_XL);
            // Tank entries have one node on the left edge facing L, two units above the bottom (S
            // uses y 6 of 8, XL uses 11 of 13), and no edges.
            Shapes[DrShIx(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.S, 10, 8,
                new Node[] { new Node(0, 6, Orient.L) }, offsX: 0, offsY: 0, wid: 100, hgh: 80, bmp: Properties.Resources.Tank_S);
            Shapes[DrShIx(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.M, 12, 9,
                new Node[] { new Node(0, 7, Orient.L) }, offsX: 0, offsY: 0, wid: 120, hgh: 90, bmp: Properties.Resources.Tank_M);
            Shapes[DrShIx(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.L, 15, 11,
                new Node[] { new Node(0, 9, Orient.L) }, offsX: 0, offsY: 0, wid: 150, hgh: 110, bmp: Properties.Resources.Tank_L);
            Shapes[DrShIx(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Tank, SchematicDrawing.Sz.XL, 20, 13,
                new Node[] { new Node(0, 11, Orient.L) }, offsX: 0, offsY: 0, wid: 200, hgh: 130, bmp: Properties.Resources.Tank_XL);
            // The Sz.None slot exists only for Junction. It has a zero footprint and no image, and
            // its single node lies at the item origin.
            Shapes[DrShIx(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.None)] = new DrawingShape(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.None, 0, 0,
                new Node[] { new Node(0, 0, Orient.R) });
            // All Junction sizes share one 2×2 footprint and differ only in their pictures.
            Shapes[DrShIx(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(1, 1, Orient.R) }, offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Junction_S_wet, bmpClosedDry: Properties.Resources.Junction_S_dry, bmpVacuum: Properties.Resources.Junction_S_vacuum);
            // The single node sits at the centre of the 2×2 grid. No edges are passed, so Edges is
            // empty for every Junction size.
            Shapes[DrShIx(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.M, 2, 2,
                new Node[] { new Node(1, 1, Orient.R) }, offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Junction_M_wet, bmpClosedDry: Properties.Resources.Junction_M_dry, bmpVacuum: Properties.Resources.Junction_M_vacuum);
            Shapes[DrShIx(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.L, 2, 2,
                new Node[] { new Node(1, 1, Orient.R) }, offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Junction_L_wet, bmpClosedDry: Properties.Resources.Junction_L_dry, bmpVacuum: Properties.Resources.Junction_L_vacuum);
            Shapes[DrShIx(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Junction, SchematicDrawing.Sz.XL, 2, 2,
                new Node[] { new Node(1, 1, Orient.R) }, offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Junction_XL_wet, bmpClosedDry: Properties.Resources.Junction_XL_dry, bmpVacuum: Properties.Resources.Junction_XL_vacuum);
            // Knee puts node 0 on the left edge facing L and node 1 on the top edge facing Up,
            // joined by edges in both directions. S and M both use the value 18.
            Shapes[DrShIx(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.S)] = new DrawingShape(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.S, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(1, 0, Orient.Up) },
                new Edge[] { new Edge(0, 1, 18, RouteCouple.None), new Edge(1, 0, 18, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Knee_S_wet, bmpClosedDry: Properties.Resources.Knee_S_dry, bmpVacuum: Properties.Resources.Knee_S_vacuum);
            Shapes[DrShIx(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.M)] = new DrawingShape(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.M, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(1, 0, Orient.Up) },
                new Edge[] { new Edge(0, 1, 18, RouteCouple.None), new Edge(1, 0, 18, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Knee_M_wet, bmpClosedDry: Properties.Resources.Knee_M_dry, bmpVacuum: Properties.Resources.Knee_M_vacuum);
            // L keeps the S and M layout but uses 17 in both edges.
            Shapes[DrShIx(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.L, 2, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(1, 0, Orient.Up) },
                new Edge[] { new Edge(0, 1, 17, RouteCouple.None), new Edge(1, 0, 17, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.Knee_L_wet, bmpClosedDry: Properties.Resources.Knee_L_dry, bmpVacuum: Properties.Resources.Knee_L_vacuum);
            // Only XL doubles the footprint. Its edge value of 36 is twice the 18 used by S and M,
            // while L uses 17.
            Shapes[DrShIx(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Knee, SchematicDrawing.Sz.XL, 4, 4,
                new Node[] { new Node(0, 2, Orient.L), new Node(2, 0, Orient.Up) },
                new Edge[] { new Edge(0, 1, 36, RouteCouple.None), new Edge(1, 0, 36, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 40, hgh: 40, bmp: Properties.Resources.Knee_XL_wet, bmpClosedDry: Properties.Resources.Knee_XL_dry, bmpVacuum: Properties.Resources.Knee_XL_vacuum);
            // Vacuum is built only at L: a 6×2 footprint with pass-through nodes at both ends and
            // node 2 on the top edge at x 4. Its third edge runs one way, from node 0 to node 2,
            // with Const.Vacuum in place of the 60 used by the other two.
            Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.L, 6, 2,
                new Node[] { new Node(0, 1, Orient.L), new Node(6, 1, Orient.R), new Node(4, 0, Orient.Up) },
                new Edge[] { new Edge(0, 1, 60, RouteCouple.None), new Edge(1, 0, 60, RouteCouple.None), new Edge(0, 2, Const.Vacuum, RouteCouple.None) },
                offsX: 0, offsY: 0, wid: 60, hgh: 20, bmp: Properties.Resources.Vacuum_L_wet, bmpClosedDry: Properties.Resources.Vacuum_L_dry);
            // S, M and XL take the L reference, so they all report the 6×2 footprint.
            Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.XL)] = Shapes[DrShIx(SchematicDrawing.Shape.Vacuum, SchematicDrawing.Sz.L)];
            // Built with an empty node array and no edges. The S, M and XL slots share this
            // instance.
            Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.L)] = new DrawingShape(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.L, 2, 2,
                new Node[] { }, offsX: 0, offsY: 0, wid: 20, hgh: 20, bmp: Properties.Resources.UniCB_M_error, bmpClosedDry: Properties.Resources.UniCB_M_on);
            // The shared instance carries the UniCB error picture as its plain image and the on
            // picture in the ClosedDry slot. Both come from M-named resources, although the entry
            // is keyed L.
            Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.L)];
            Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.XL)] = Shapes[DrShIx(SchematicDrawing.Shape.UniCB, SchematicDrawing.Sz.L)];
            // Only the XL entry is built. The other sizes reuse it, and the same holds for Cover
            // and EmergencyStop below.
            Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.XL, 5, 5,
                new Node[] { }, offsX: 0, offsY: 0, wid: 50, hgh: 50, bmp: Properties.Resources.Clamping_XL_on, bmpClosedDry: Properties.Resources.Clamping_XL_off);
            // Clamping's plain slot holds the on picture and its ClosedDry slot the off picture.
            // Cover and EmergencyStop use the same pairing.
            Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.XL)];
            Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.XL)];
            Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.L)] = Shapes[DrShIx(SchematicDrawing.Shape.Clamping, SchematicDrawing.Sz.XL)];
            // Cover is 6×5 with a 60 by 50 picture and, like Clamping, no nodes.
            Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.XL, 6, 5,
                new Node[] { }, offsX: 0, offsY: 0, wid: 60, hgh: 50, bmp: Properties.Resources.Cover_XL_on, bmpClosedDry: Properties.Resources.Cover_XL_off);
            Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.XL)];
            Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.XL)];
            Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.L)] = Shapes[DrShIx(SchematicDrawing.Shape.Cover, SchematicDrawing.Sz.XL)];
            // EmergencyStop matches Clamping's 5×5 footprint and 50-pixel picture.
            Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.XL)] = new DrawingShape(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.XL, 5, 5,
                new Node[] { }, offsX: 0, offsY: 0, wid: 50, hgh: 50, bmp: Properties.Resources.EmergencyStop_XL_on, bmpClosedDry: Properties.Resources.EmergencyStop_XL_off);
            Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.S)] = Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.XL)];
            Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.M)] = Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.XL)];
            // This is the last assignment. Any shape and size pair not set above, including every
            // Sz.None slot except Junction's, stays null, and GetDrawingShape returns null for it.
            Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.L)] = Shapes[DrShIx(SchematicDrawing.Shape.EmergencyStop, SchematicDrawing.Sz.XL)];
        }
    }
}
